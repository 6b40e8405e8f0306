/*
 * Protobuf row for a task: a level id, a reward id, the task name, a target type and the target
 * count to reach.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class Task {
        
		[DescriptionAttribute("关卡id")]
		[ProtoMember(1)]
		public int Id;
		
		[DescriptionAttribute("奖励Id")]
		[ProtoMember(2)]
		public int RewardId;
		
		[DescriptionAttribute("任务名")]
		[ProtoMember(3)]
		public string Name;
		
		[DescriptionAttribute("任务目标")]
		[ProtoMember(4)]
		public int Type;
		
		[DescriptionAttribute("目标数量")]
		[ProtoMember(5)]
		public int Target;
		
    }
}
