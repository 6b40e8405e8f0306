/*
 * Protobuf row for a skill type: numeric id, description text and a parameter string kept as raw
 * text here.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class SkillType {
        
		[DescriptionAttribute("类型id")]
		[ProtoMember(1)]
		public int Id;
		
		[DescriptionAttribute("描述")]
		[ProtoMember(2)]
		public string Dec;
		
		[DescriptionAttribute("调用参数")]
		[ProtoMember(3)]
		public string Para;
		
    }
}
