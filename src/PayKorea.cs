using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Same shape as PayAmerica: the price is the string Dollar, and Reward is the first-purchase
/// bonus.
/// </summary>
[ProtoContract]
public class PayKorea 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 花费韩国美元
	/// </summary>
	[DescriptionAttribute ("花费韩国美元")] [ProtoMember (2)] public string Dollar;
	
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
