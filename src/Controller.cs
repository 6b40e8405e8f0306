/*
 * Makes this object follow the local player each physics step: it eases toward the player, stays
 * at height 8, and yaws to face the player at a fixed 20-degree downward tilt.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	public float cameraSpeed = 5;
	public float rotationSpeed = 30.0f;
	public float fovSpeed = 1;
	public int fovMin = 10;
	public int fovMax = 20;
	public Vector3 cameraPosition = new Vector3(0, 0, 0);
	public Vector3 cameraLookAtOffset = new Vector3(0, 0, 0);

	
	private Transform mTrans;
	private Vector3 mPos;
	private Vector3 mRot;

	private Unit mLocalPlayer;

	private bool mState;
	public void BindState(bool state)
	{
		mState = state;
	}
	
	// Use this for initialization
	void Start () {
		mTrans = transform;
	}
	
	void FixedUpdate () {
		// Until a living player with unit info is held, each step re-fetches it from UnitManager
		// and skips moving.
		if (mLocalPlayer == null || mLocalPlayer.UnitInfo == null || mLocalPlayer.Dead)
		{
			mLocalPlayer = UnitManager.Instance.LocalPlayer;
			return;
		}

		float fixDeltaTime = Time.fixedDeltaTime;
		mPos = Vector3.Lerp(mPos, mLocalPlayer.Transform.position, fixDeltaTime * cameraSpeed);
		mPos = mPos + mLocalPlayer.Transform.rotation * cameraPosition;
		mTrans.transform.position = new Vector3(mPos.x, 8, mPos.z);

		float dx = mLocalPlayer.Transform.position.x - mTrans.transform.position.x;
		float dz = mLocalPlayer.Transform.position.z - mTrans.transform.position.z;
		// Atan2(dx, dz) measures yaw from +Z, so dx=1, dz=1 gives 45 degrees.
		float angle = Mathf.Atan2(dx, dz);
		mTrans.transform.eulerAngles = new Vector3(20, angle*Mathf.Rad2Deg, 0);
	}
}
