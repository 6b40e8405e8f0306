using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// JPY is the price kept as a string. Gem is the diamonds granted, and Reward is the first-purchase
/// bonus.
/// </summary>
[ProtoContract]
public class PayJapan 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 花费日元
	/// </summary>
	[DescriptionAttribute ("花费日元")] [ProtoMember (2)] public string JPY;
	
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
