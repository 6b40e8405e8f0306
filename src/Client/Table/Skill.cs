/*
 * Protobuf row defining a skill by ID, display name, icon string and the buff ID it refers to.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class Skill {
        
		[DescriptionAttribute("ID")]
		[ProtoMember(1)]
		public int ID;
		
		[DescriptionAttribute("技能名称")]
		[ProtoMember(2)]
		public string Name;
		
		[DescriptionAttribute("BuffID")]
		[ProtoMember(3)]
		public int BuffID;
		
		[DescriptionAttribute("图标")]
		[ProtoMember(4)]
		public string Icon;
		
    }
}
