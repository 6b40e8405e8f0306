using UnityEngine;


/// <summary>
/// Pedestrian that turns about Y every physics tick to face the local player.
/// </summary>
public class People : MonoBehaviour {

	private LocalPlayer player;
	private Transform mTrans;

	// Use this for initialization
	void Start ()
	{
	    player = Singleton<UnitManager>.Instance.LocalPlayer;
	    mTrans = transform;
	}
	
    void FixedUpdate()
    {
        if (player == null) return;

        float dx, dz;
	    float offsetX = player.Transform.position.x - mTrans.position.x;
	    dx = offsetX;
	    float offsetZ = player.Transform.position.z - mTrans.position.z;
	    dz = offsetZ;
	    // Atan2(dx, dz) measures yaw from +Z, so 57.29578 turns radians into degrees.
	    float f = Mathf.Atan2(dx, dz);
	    mTrans.eulerAngles = new Vector3(0, f*57.29578f, 0f);

	}
}
