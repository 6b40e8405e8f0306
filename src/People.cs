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

	    float dx = player.Transform.position.x - mTrans.position.x;
	    float dz = player.Transform.position.z - mTrans.position.z;
	    // Atan2(dx, dz) measures yaw from +Z in radians.
	    float f = Mathf.Atan2(dx, dz);
	    mTrans.eulerAngles = new Vector3(0, f*Mathf.Rad2Deg, 0f);

	}
}
