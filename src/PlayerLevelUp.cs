using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 车辆升级: HP 为生命加成百分比, Gold 为升级基础金币.
/// </summary>
[ProtoContract]
public class PlayerLevelUp 
{
	/// <summary>
	/// 等级
	/// </summary>
	[DescriptionAttribute ("等级")] [ProtoMember (1)] public int Level;
	
	/// <summary>
	/// 生命加成
	/// </summary>
	[DescriptionAttribute ("生命加成")] [ProtoMember (2)] public int HP;
	
	/// <summary>
	/// 升级金币
	/// </summary>
	[DescriptionAttribute ("升级金币")] [ProtoMember (3)] public int Gold;
}
