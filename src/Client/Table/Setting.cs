/*
 * Protobuf row of global game settings: gold cost of a single chest draw, gem cost of a ten-draw,
 * gems granted per ad watched, a gold array for the five-hour reward, gold per scene pickup and
 * per delivered load.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class Setting {
        
		[DescriptionAttribute("ID")]
		[ProtoMember(1)]
		public int ID;
		
		[DescriptionAttribute("单抽消耗金币")]
		[ProtoMember(2)]
		public int ChestOne;
		
		[DescriptionAttribute("十连抽消耗钻石")]
		[ProtoMember(3)]
		public int ChestTen;
		
		[DescriptionAttribute("看广告赠送钻石")]
		[ProtoMember(4)]
		public int AdvGem;
		
		[DescriptionAttribute("五小时奖励金币")]
		[ProtoMember(5)]
		public int[] AdvGold;
		
		[DescriptionAttribute("场景中拾取金币")]
		[ProtoMember(6)]
		public int PickGold;
		
		[DescriptionAttribute("接送一次货物奖励金币")]
		[ProtoMember(7)]
		public int GoodsGold;
		
    }
}
