using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 玩家车辆属性, ID 为车辆ID.
/// </summary>
[ProtoContract]
public class PlayerAttrib 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 生命上限
	/// </summary>
	[DescriptionAttribute ("生命上限")] [ProtoMember (2)] public int HPMax;
	
	/// <summary>
	/// 攻击力
	/// </summary>
	[DescriptionAttribute ("攻击力")] [ProtoMember (3)] public int AttackDamage;
}
