/*
 * Protobuf row pairing a task ID with its description text and an integer task type.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class TaskType {
        
		[DescriptionAttribute("任务ID")]
		[ProtoMember(1)]
		public int ID;
		
		[DescriptionAttribute("任务描述")]
		[ProtoMember(2)]
		public string Desc;
		
		[DescriptionAttribute("任务类型")]
		[ProtoMember(3)]
		public int Type;
		
    }
}
