using System;
using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// protobuf does not write an empty Random array, so it can read back as null.
/// </summary>
[ProtoContract]
public class ChestRandom 
{
	/// <summary>
	/// ID
	/// </summary>
	[DescriptionAttribute ("ID")] [ProtoMember (1)] public int ID;
	
	/// <summary>
	/// 随机因子
	/// </summary>
	[DescriptionAttribute ("随机因子")] [ProtoMember (2)] public int[] Random;
}
