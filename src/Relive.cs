using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 任务模式复活次数.
/// </summary>
[ProtoContract]
public class Relive 
{
	/// <summary>
	/// 复活ID
	/// </summary>
	[DescriptionAttribute ("复活ID")] [ProtoMember (1)] public int Id;
}
