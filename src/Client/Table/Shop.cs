/*
 * Protobuf row for a shop entry: a purchase ID, the item bought, its gem price and a purchase
 * limit count.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class Shop {
        
		[DescriptionAttribute("购买ID")]
		[ProtoMember(1)]
		public int ID;
		
		[DescriptionAttribute("道具ID")]
		[ProtoMember(2)]
		public int ItemID;
		
		[DescriptionAttribute("钻石")]
		[ProtoMember(3)]
		public int Gem;
		
		[DescriptionAttribute("限购数量")]
		[ProtoMember(4)]
		public int Num;
		
    }
}
