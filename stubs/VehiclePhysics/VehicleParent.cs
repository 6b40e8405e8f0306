// Stand-in for the vehicle-physics library: VehicleParent, a plain car mover driven by accel/brake/steer inputs.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
	public float accelInput;
	public float brakeInput;
	public float steerInput;
	public float ebrakeInput;
	public float velMag;
	public int groundedWheels = 4;
	public bool airborne;
	public float topSpeed = 30f;
	public float acceleration = 10f;
	public float brakeDeceleration = 20f;
	public float steerDegreesPerMeter = 3f;

	public void SetAccel(float f) { accelInput = Mathf.Clamp(f, -1f, 1f); }
	public void SetBrake(float f) { brakeInput = Mathf.Clamp01(f); }
	public void SetSteer(float f) { steerInput = Mathf.Clamp(f, -1f, 1f); }
	public void SetEbrake(float f) { ebrakeInput = Mathf.Clamp01(f); }

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		groundedWheels = airborne ? 0 : 4;
		if (!airborne)
		{
			velMag += Mathf.Max(accelInput, 0f) * acceleration * dt;
			velMag -= Mathf.Max(brakeInput, ebrakeInput) * brakeDeceleration * dt;
			velMag = Mathf.Clamp(velMag, 0f, topSpeed);
			transform.Rotate(0f, steerInput * steerDegreesPerMeter * velMag * dt, 0f);
		}
		Vector3 velocity = transform.forward * velMag;
		transform.position += velocity * dt;
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb != null) rb.velocity = velocity;
	}
}
