using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Each row is one gold pack: spending Cost diamonds grants Gold coins.
/// </summary>
[ProtoContract]
public class GoldBuy 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 购买花费钻石
	/// </summary>
	[DescriptionAttribute ("购买花费钻石")] [ProtoMember (2)] public int Cost;
	
	/// <summary>
	/// 获得金币
	/// </summary>
	[DescriptionAttribute ("获得金币")] [ProtoMember (3)] public int Gold;
	
	/// <summary>
	/// 图标
	/// </summary>
	[DescriptionAttribute ("图标")] [ProtoMember (4)] public string Icon;
}
