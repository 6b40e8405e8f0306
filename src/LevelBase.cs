using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Rows are identified by Level, not an ID. The other ints are per-level values for police car,
/// armored car, heavy armored car, tank and aircraft.
/// </summary>
[ProtoContract]
public class LevelBase 
{
	/// <summary>
	/// 等级
	/// </summary>
	[DescriptionAttribute ("等级")] [ProtoMember (1)] public int Level;
	
	/// <summary>
	/// 警车
	/// </summary>
	[DescriptionAttribute ("警车")] [ProtoMember (2)] public int PoliceCar;
	
	/// <summary>
	/// 装甲车
	/// </summary>
	[DescriptionAttribute ("装甲车")] [ProtoMember (3)] public int ArmoredCar;
	
	/// <summary>
	/// 重型装甲车
	/// </summary>
	[DescriptionAttribute ("重型装甲车")] [ProtoMember (4)] public int HeavyArmoredCar;
	
	/// <summary>
	/// 坦克
	/// </summary>
	[DescriptionAttribute ("坦克")] [ProtoMember (5)] public int Tank;
	
	/// <summary>
	/// 飞机
	/// </summary>
	[DescriptionAttribute ("飞机")] [ProtoMember (6)] public int Fly;
}
