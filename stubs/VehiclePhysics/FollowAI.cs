// Stand-in for the vehicle-physics library: FollowAI, steering its VehicleParent toward a target.
using UnityEngine;

public class FollowAI : MonoBehaviour
{
	public Transform target;
	VehicleParent vp;

	public void BindTarget(Transform t) { target = t; }

	void FixedUpdate()
	{
		if (vp == null) vp = GetComponent<VehicleParent>();
		if (vp == null || target == null) return;
		Vector3 to = target.position - transform.position;
		Vector3 fwd = transform.forward;
		float angle = Mathf.Atan2(fwd.z * to.x - fwd.x * to.z, fwd.x * to.x + fwd.z * to.z) * Mathf.Rad2Deg;
		vp.SetAccel(1f);
		vp.SetSteer(angle / 30f);
	}
}
