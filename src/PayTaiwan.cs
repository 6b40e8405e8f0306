using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// NT is the price in Taiwan currency, kept as a string. Gem and Reward match the other pay tables.
/// </summary>
[ProtoContract]
public class PayTaiwan 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 花费台币
	/// </summary>
	[DescriptionAttribute ("花费台币")] [ProtoMember (2)] public string NT;
	
	/// <summary>
	/// 获得钻石
	/// </summary>
	[DescriptionAttribute ("获得钻石")] [ProtoMember (3)] public int Gem;
	
	/// <summary>
	/// 首次购买返还
	/// </summary>
	[DescriptionAttribute ("首次购买返还")] [ProtoMember (4)] public int Reward;
	
	/// <summary>
	/// 图标
	/// </summary>
	[DescriptionAttribute ("图标")] [ProtoMember (5)] public string Icon;
}
