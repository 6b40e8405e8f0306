// Stand-in for the vehicle-physics library: FollowAI, steering its VehicleParent toward a target,
// slowing as it closes on a slow target so that it comes to rest against it.
using UnityEngine;

public class FollowAI : MonoBehaviour
{
	public Transform target;
	public float stopDistance = 1f;
	VehicleParent vp;
	Vector3 lastTargetPosition;

	public void BindTarget(Transform t) { target = t; lastTargetPosition = t != null ? t.position : Vector3.zero; }

	void FixedUpdate()
	{
		if (vp == null) vp = GetComponent<VehicleParent>();
		if (vp == null || target == null) return;
		Vector3 to = target.position - transform.position;
		to.y = 0f;
		float targetSpeed = (target.position - lastTargetPosition).magnitude / Time.fixedDeltaTime;
		lastTargetPosition = target.position;
		Vector3 fwd = transform.forward;
		float angle = Mathf.Atan2(fwd.z * to.x - fwd.x * to.z, fwd.x * to.x + fwd.z * to.z) * Mathf.Rad2Deg;
		float distance = to.magnitude;
		// The arc that meets the target; a target inside the turning circle is out of reach, so drive straight to get room.
		float turnRadius = 180f / (Mathf.PI * vp.steerDegreesPerMeter);
		float steer = 2f * turnRadius * Mathf.Sin(angle * Mathf.Deg2Rad) / Mathf.Max(distance, 0.01f);
		if (Mathf.Abs(steer) > 1f) steer = 0f;
		else if (Mathf.Abs(angle) > 90f) steer = Mathf.Sign(angle);
		// Full chase while far or fast; close by, no faster than it can brake to a stop beside the target.
		float speed = targetSpeed + Mathf.Sqrt(2f * vp.brakeDeceleration * Mathf.Max(0f, distance - stopDistance));
		vp.SetAccel(vp.velMag < speed ? 1f : 0f);
		vp.SetBrake(vp.velMag > speed ? 1f : 0f);
		vp.SetSteer(steer);
	}
}
