using System;
using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Fields 1–7 are the stored protobuf layout. Keep their numbers when editing, and give added
/// fields unused numbers.
/// </summary>
[ProtoContract]
public class ItemBase 
{
	/// <summary>
	/// 道具ID
	/// </summary>
	[DescriptionAttribute ("道具ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 道具名称
	/// </summary>
	[DescriptionAttribute ("道具名称")] [ProtoMember (2)] public string Name;
	
	/// <summary>
	/// 道具类型
	/// </summary>
	[DescriptionAttribute ("道具类型")] [ProtoMember (3)] public int Type;
	
	/// <summary>
	/// 品质
	/// </summary>
	[DescriptionAttribute ("品质")] [ProtoMember (4)] public int Quality;
	
	/// <summary>
	/// 道具描述
	/// </summary>
	[DescriptionAttribute ("道具描述")] [ProtoMember (5)] public string Desc;
	
	/// <summary>
	/// 效果值
	/// </summary>
	[DescriptionAttribute ("效果值")] [ProtoMember (6)] public int Effect;
	
	/// <summary>
	/// 图标
	/// </summary>
	[DescriptionAttribute ("图标")] [ProtoMember (7)] public string Icon;
}
