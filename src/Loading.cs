using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// The tip text is in Dec, and the key field is spelled Id, not ID.
/// </summary>
[ProtoContract]
public class Loading 
{
	/// <summary>
	/// 提示Id
	/// </summary>
	[DescriptionAttribute ("提示Id")] [ProtoMember (1)] public int Id;
	
	/// <summary>
	/// 描述
	/// </summary>
	[DescriptionAttribute ("描述")] [ProtoMember (2)] public string Dec;
}
