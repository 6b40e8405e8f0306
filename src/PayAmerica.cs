using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Dollar is the price kept as a string, unlike the int Gem. Reward is the extra granted on first
/// purchase.
/// </summary>
[ProtoContract]
public class PayAmerica 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 花费美金
	/// </summary>
	[DescriptionAttribute ("花费美金")] [ProtoMember (2)] public string Dollar;
	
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
