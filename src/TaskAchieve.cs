using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 成就, Type 为任务类型ID.
/// </summary>
[ProtoContract]
public class TaskAchieve 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int Id;
	
	/// <summary>
	/// 任务类型
	/// </summary>
	[DescriptionAttribute ("任务类型")] [ProtoMember (2)] public int Type;
	
	/// <summary>
	/// 目标数量
	/// </summary>
	[DescriptionAttribute ("目标数量")] [ProtoMember (3)] public int Target;
	
	/// <summary>
	/// 奖励钻石
	/// </summary>
	[DescriptionAttribute ("奖励钻石")] [ProtoMember (4)] public int RewardDiamond;
}
