using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Yuan 为人民币价格字符串, Reward 为首次购买返还钻石.
/// </summary>
[ProtoContract]
public class Pay 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 价格
	/// </summary>
	[DescriptionAttribute ("价格")] [ProtoMember (2)] public string Yuan;
	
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
