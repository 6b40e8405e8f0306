/*
 * Protobuf row mapping a skill level, stored in ID, to the number of same-type cards it consumes.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class SkillLevelUp {
        
		[DescriptionAttribute("技能等级")]
		[ProtoMember(1)]
		public int ID;
		
		[DescriptionAttribute("消耗同类卡片数量")]
		[ProtoMember(2)]
		public int Num;
		
    }
}
