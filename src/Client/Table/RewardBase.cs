/*
 * Protobuf-serializable row of the reward table, giving each reward an ID, name, description, gold
 * and gem amounts, and an array of item entries.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class RewardBase {
        
		[DescriptionAttribute("奖励ID")]
		[ProtoMember(1)]
		public int RewardID;
		
		[DescriptionAttribute("奖励名称")]
		[ProtoMember(2)]
		public string RewardName;
		
		[DescriptionAttribute("奖励描述")]
		[ProtoMember(3)]
		public string RewardDesc;
		
		[DescriptionAttribute("游戏币")]
		[ProtoMember(4)]
		public int Gold;
		
		[DescriptionAttribute("钻石")]
		[ProtoMember(5)]
		public int Gem;
		
		[DescriptionAttribute("道具")]
		[ProtoMember(6)]
		public int[] Items;
		
    }
}
