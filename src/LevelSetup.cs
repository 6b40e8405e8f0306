using System;
using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// ID is the stage number, and Scene names the scene as a string, not an index.
/// </summary>
[ProtoContract]
public class LevelSetup 
{
	/// <summary>
	/// 关卡编号
	/// </summary>
	[DescriptionAttribute ("关卡编号")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 副本类型
	/// </summary>
	[DescriptionAttribute ("副本类型")] [ProtoMember (2)] public int Type;
	
	/// <summary>
	/// 场景
	/// </summary>
	[DescriptionAttribute ("场景")] [ProtoMember (3)] public string Scene;
	
	/// <summary>
	/// 关卡名称
	/// </summary>
	[DescriptionAttribute ("关卡名称")] [ProtoMember (4)] public string Name;
}
