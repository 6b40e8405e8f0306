using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 活跃度宝箱, Reward 为奖励ID.
/// </summary>
[ProtoContract]
public class TaskActive 
{
	/// <summary>
	/// 宝箱ID
	/// </summary>
	[DescriptionAttribute ("宝箱ID")] [ProtoMember (1)] public int Id;
	
	/// <summary>
	/// 活跃度
	/// </summary>
	[DescriptionAttribute ("活跃度")] [ProtoMember (2)] public int Active;
	
	/// <summary>
	/// 奖励
	/// </summary>
	[DescriptionAttribute ("奖励")] [ProtoMember (3)] public int Reward;
}
