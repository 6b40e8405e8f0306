using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// 新手引导步骤, Window 为所属界面类名. Delay/KeepTime 单位毫秒.
/// </summary>
[ProtoContract]
public class NewGuideBase 
{
	/// <summary>
	/// 引导ID
	/// </summary>
	[DescriptionAttribute ("引导ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 步骤
	/// </summary>
	[DescriptionAttribute ("步骤")] [ProtoMember (2)] public int Step;
	
	/// <summary>
	/// 界面
	/// </summary>
	[DescriptionAttribute ("界面")] [ProtoMember (3)] public string Window;
	
	/// <summary>
	/// 控件
	/// </summary>
	[DescriptionAttribute ("控件")] [ProtoMember (4)] public string Control;
	
	/// <summary>
	/// 发送消息
	/// </summary>
	[DescriptionAttribute ("发送消息")] [ProtoMember (5)] public string SendMessage;
	
	/// <summary>
	/// 延迟
	/// </summary>
	[DescriptionAttribute ("延迟")] [ProtoMember (6)] public int Delay;
	
	/// <summary>
	/// 暂停
	/// </summary>
	[DescriptionAttribute ("暂停")] [ProtoMember (7)] public int Pause;
	
	/// <summary>
	/// 箭头
	/// </summary>
	[DescriptionAttribute ("箭头")] [ProtoMember (8)] public int Arrow;
	
	/// <summary>
	/// 箭头不移动
	/// </summary>
	[DescriptionAttribute ("箭头不移动")] [ProtoMember (9)] public int NoMove;
	
	/// <summary>
	/// 文字
	/// </summary>
	[DescriptionAttribute ("文字")] [ProtoMember (10)] public string Text;
	
	/// <summary>
	/// 不可跳过
	/// </summary>
	[DescriptionAttribute ("不可跳过")] [ProtoMember (11)] public int NoSkip;
	
	/// <summary>
	/// 隐藏背景
	/// </summary>
	[DescriptionAttribute ("隐藏背景")] [ProtoMember (12)] public int HideBG;
	
	/// <summary>
	/// 持续时间
	/// </summary>
	[DescriptionAttribute ("持续时间")] [ProtoMember (13)] public int KeepTime;
	
	/// <summary>
	/// 完成方式
	/// </summary>
	[DescriptionAttribute ("完成方式")] [ProtoMember (14)] public int DoneType;
	
	/// <summary>
	/// 操作
	/// </summary>
	[DescriptionAttribute ("操作")] [ProtoMember (15)] public string Operation;
}
