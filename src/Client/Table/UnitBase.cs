/*
 * Protobuf row describing a vehicle unit: ID, name, description, quality grade, prefab name,
 * score, car type, and integer speed, steering and HP stats; the ProtoMember numbers 1 to 10 fix
 * the serialized field order, so renumbering breaks existing data.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Client.Table {
    [ProtoContract]
    public class UnitBase {
        
		[DescriptionAttribute("ID")]
		[ProtoMember(1)]
		public int ID;
		
		[DescriptionAttribute("名称")]
		[ProtoMember(2)]
		public string Name;
		
		[DescriptionAttribute("描述")]
		[ProtoMember(3)]
		public string Desc;
		
		[DescriptionAttribute("品质")]
		[ProtoMember(4)]
		public int Quality;
		
		[DescriptionAttribute("预置物")]
		[ProtoMember(5)]
		public string Prefab;
		
		[DescriptionAttribute("分数")]
		[ProtoMember(6)]
		public int Fraction;
		
		[DescriptionAttribute("汽车类型")]
		[ProtoMember(7)]
		public int CarType;
		
		[DescriptionAttribute("速度")]
		[ProtoMember(8)]
		public int Speed;
		
		[DescriptionAttribute("操控")]
		[ProtoMember(9)]
		public int Steer;
		
		[DescriptionAttribute("生命")]
		[ProtoMember(10)]
		public int HP;
		
    }
}
