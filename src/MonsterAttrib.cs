using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Each row is one monster ID and level pair. MonsterAttribManager packs both into a single key.
/// </summary>
[ProtoContract]
public class MonsterAttrib 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 等级
	/// </summary>
	[DescriptionAttribute ("等级")] [ProtoMember (2)] public int Level;
	
	/// <summary>
	/// 生命上限
	/// </summary>
	[DescriptionAttribute ("生命上限")] [ProtoMember (3)] public int HPMax;
	
	/// <summary>
	/// 攻击力
	/// </summary>
	[DescriptionAttribute ("攻击力")] [ProtoMember (4)] public int AttackDamage;
}
