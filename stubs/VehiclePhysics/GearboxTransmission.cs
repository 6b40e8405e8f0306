// Stand-in for the vehicle-physics library: GearboxTransmission, a gear number read from the vehicle's speed.
using UnityEngine;

public class GearboxTransmission : MonoBehaviour
{
	public int currentGear = 1;
	public float gearBand = 8f;
	VehicleParent vp;

	void Update()
	{
		if (vp == null) vp = GetComponentInParent<VehicleParent>();
		if (vp != null) currentGear = vp.velMag < 0.1f ? 1 : 2 + (int)(vp.velMag / gearBand);
	}
}
