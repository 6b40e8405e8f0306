using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 每日任务, Type 为任务类型ID, Active 为领取获得的活跃度.
/// </summary>
[ProtoContract]
public class TaskDaily 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 任务类型
	/// </summary>
	[DescriptionAttribute ("任务类型")] [ProtoMember (2)] public int Type;
	
	/// <summary>
	/// 目标数量
	/// </summary>
	[DescriptionAttribute ("目标数量")] [ProtoMember (3)] public int Target;
	
	/// <summary>
	/// 奖励
	/// </summary>
	[DescriptionAttribute ("奖励")] [ProtoMember (4)] public int RewardItem;
	
	/// <summary>
	/// 活跃度
	/// </summary>
	[DescriptionAttribute ("活跃度")] [ProtoMember (5)] public int Active;
}
