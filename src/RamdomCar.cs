/*
 * Unit with no overrides: its HP getters return zero and hits do nothing.
 */
using UnityEngine;

public class RamdomCar : Unit
{
    public RamdomCar(UnitInfo unitInfo) : base(unitInfo)
	{

	}
}
