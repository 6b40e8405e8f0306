using System;
using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// ProtoMember numbers are the stored format. Renumbering or reusing one breaks reading existing
/// table data, so new fields need fresh numbers.
/// </summary>
[ProtoContract]
public class BuffBase 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 描述
	/// </summary>
	[DescriptionAttribute ("描述")] [ProtoMember (2)] public string Desc;
	
	/// <summary>
	/// 类型
	/// </summary>
	[DescriptionAttribute ("类型")] [ProtoMember (3)] public int Type;
	
	/// <summary>
	/// 维持时间
	/// </summary>
	[DescriptionAttribute ("维持时间")] [ProtoMember (4)] public int Time;
	
	/// <summary>
	/// 起效间隔
	/// </summary>
	[DescriptionAttribute ("起效间隔")] [ProtoMember (5)] public int Delta;
	
	/// <summary>
	/// 属性效果
	/// </summary>
	[DescriptionAttribute ("属性效果")] [ProtoMember (6)] public string AttribEffect;
	
	/// <summary>
	/// 数值相乘
	/// </summary>
	[DescriptionAttribute ("数值相乘")] [ProtoMember (7)] public int Multipy;
	
	/// <summary>
	/// 数值相加
	/// </summary>
	[DescriptionAttribute ("数值相加")] [ProtoMember (8)] public int Add;
	
	/// <summary>
	/// 触发特效
	/// </summary>
	[DescriptionAttribute ("触发特效")] [ProtoMember (9)] public string Effect;
	
	/// <summary>
	/// 持续特效
	/// </summary>
	[DescriptionAttribute ("持续特效")] [ProtoMember (10)] public string KeepEffect;
	
	/// <summary>
	/// 完结特效
	/// </summary>
	[DescriptionAttribute ("完结特效")] [ProtoMember (11)] public string EndEffect;
	
	/// <summary>
	/// 音效
	/// </summary>
	[DescriptionAttribute ("音效")] [ProtoMember (12)] public string Sound;
	
	/// <summary>
	/// 图标
	/// </summary>
	[DescriptionAttribute ("图标")] [ProtoMember (13)] public string Icon;
	
	/// <summary>
	/// 覆盖
	/// </summary>
	[DescriptionAttribute ("覆盖")] [ProtoMember (14)] public int Override;
}
