using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 签到, 第 i 行为第 i 天.
/// </summary>
[ProtoContract]
public class Sign 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 奖励
	/// </summary>
	[DescriptionAttribute ("奖励")] [ProtoMember (2)] public int Reward;
}
