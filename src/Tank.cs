/*
 * A turret that yaws toward the local player on each physics step and fires when it roughly faces
 * them. A shot raycasts for an impact point, shows a muzzle flash, pushes the parent rigidbody
 * back as recoil, then a coroutine detonates after a delay based on distance. The cooldown in
 * mNextFireTime is shared by readyToFire, FixedUpdate and Fire.
 */
using System.Collections;
using UnityEngine;

public class Tank : MonoBehaviour
{
	public Transform target;
	public float rangeOfFire = 17f;
	public float secondsPerShot = 2f;
	public float rotationSpeed = 1f;
	public Transform firingPoint;
	public GameObject nozzleFlashPrefab;
	public GameObject explosionPrefab;

	private float mLastFireTime;
	private float mNextFireTime;

	private Rigidbody mRb;
	private Transform mTrans;

	public bool readyToFire
	{
		// The comparison is strict, and mNextFireTime starts at zero, so the first shot is allowed
		// once Time.time exceeds zero.
		get { return Time.time > mNextFireTime; }
	}

	void Awake()
	{
		mTrans = transform;
		// The search includes parents, so the recoil in FireAt moves the body this turret is
		// mounted on.
		mRb = mTrans.GetComponentInParent<Rigidbody>();
	}

	void Start()
	{
		var localPlayer = Singleton<UnitManager>.Instance.LocalPlayer;
		// With no live player, target keeps its inspector value, and a null target idles
		// FixedUpdate.
		if (localPlayer == null || localPlayer.UnitInfo == null || localPlayer.Dead)
		{
			return;
		}
		target = localPlayer.Transform;
	}

	void FixedUpdate()
	{
		if (target == null)
		{
			return;
		}
		var xDif = target.position.x - mTrans.position.x;
		var zDif = target.position.z - mTrans.position.z;
		
		// Get the angle between the objects in radians
		var transRot = Mathf.Atan2(xDif, zDif);
		
		// Get a radial value in degrees
		transRot = transRot*Mathf.Rad2Deg;
		// Only yaw is set; a target straight along +z gives zero degrees.
		var targetRot = Quaternion.Euler(new Vector3(0, transRot, 0));
		
		// Slowly rotate the child object
		mTrans.rotation = Quaternion.Slerp(mTrans.rotation, targetRot, Time.fixedDeltaTime*rotationSpeed);
		// The angle uses full 3D offsets, so a large height gap can keep it above 20 degrees.
		if (readyToFire && Vector3.Angle(target.position - mTrans.position, mTrans.forward) < 20)
		{
			Fire();
		}
	}

	public bool Fire()
	{
		if (!readyToFire)
		{
			return false;
		}

		mLastFireTime = Time.time;
		// Firing at t=10 with 2 seconds per shot blocks fire until after t=12.
		mNextFireTime = mLastFireTime + secondsPerShot;

		RaycastHit hit;
		var direction = firingPoint.rotation * Vector3.forward;
		// A hit moves the blast half a unit off the surface; a miss places it at full range.
		var pos = Physics.Raycast(firingPoint.position, direction, out hit, rangeOfFire)
			? hit.point + hit.normal * 0.5f
			: firingPoint.position + direction * rangeOfFire;
		FireAt(pos, direction);
		return true;
	}

	private void FireAt(Vector3 pos, Vector3 dir)
	{
		if (nozzleFlashPrefab != null && firingPoint != null)
		{
			Destroy(Instantiate(nozzleFlashPrefab, firingPoint.position + new Vector3(0, 1.8f, 0), firingPoint.rotation) as GameObject, 3);
		}

		if (mRb != null)
		{
			// Scaling by mass gives the same recoil acceleration for any body mass.
			mRb.AddForceAtPosition(dir * (-50f*mRb.mass), firingPoint.position);
		}

		StartCoroutine(ExplodeShell(pos));
	}

	private IEnumerator ExplodeShell(Vector3 pos)
	{
		// The delay is 0.005 seconds per unit, so a blast 17 units away waits 0.085 seconds.
		var delay = (pos - mTrans.position).magnitude * 0.005f;
		yield return new WaitForSeconds(delay);

		if (explosionPrefab != null)
		{
			var instance = Instantiate(explosionPrefab, pos, Quaternion.identity) as GameObject;
			Destroy(instance, 4f);
		}

		// Only colliders on layer 12 within 5 units are affected; a body with several colliders is
		// pushed once per collider.
		var cols = Physics.OverlapSphere(pos, 5f, 1 << 12);
		foreach (var col in cols)
		{
			var rb = col.GetComponentInParent<Rigidbody>();
			if (rb != null)
			{
				rb.AddExplosionForce(500f, pos, 5f, 3f);
			}
		}
	}
}
