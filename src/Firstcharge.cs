using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Reward is a single int, so each row names one reward item.
/// </summary>
[ProtoContract]
public class Firstcharge 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 奖励道具
	/// </summary>
	[DescriptionAttribute ("奖励道具")] [ProtoMember (2)] public int Reward;
}
