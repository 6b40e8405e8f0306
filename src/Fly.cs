/*
 * Companion unit that trails the local player. Revive binds it to the player's transform, and each
 * physics step then steers it toward a point 40 units ahead of the player and turns it. Its death
 * only returns it to the pool, with no explosion or score.
 */
using UnityEngine;

public class Fly : Unit
{
    private Transform mTarget = null;
    private float mFactor = 1f;

	public Fly(UnitInfo unitInfo)
        : base(unitInfo)
	{

	}

    public override void FixedUpdate(float deltaTime)
    {
        // Until Revive has found a live local player, nothing moves and the base step is skipped.
        if (mTarget == null)
        {
            return;
        }

        Vector3 pos = mTarget.position + mTarget.rotation * Vector3.forward * 40;

        float dis = Vector3.Distance(mTransform.position, pos);
        // Speed eases toward 5% of the distance. At 100 units away the factor heads for 5, which
        // gives about 75 units per second after the ×15.
        mFactor = Mathf.Lerp(mFactor, dis * 0.05f, deltaTime * 2);

        Vector3 dir = pos - mTransform.position;
        mRigidbody.MovePosition(mTransform.position + dir.normalized * mFactor * deltaTime * 15f);

        if (Vector3.Distance(mTarget.position, mTransform.position) > 15f)
        {
            float dx = mTarget.position.x - mTransform.position.x;
            float dz = mTarget.position.z - mTransform.position.z;
            // Atan2(dx, dz) is the yaw with +z as forward: dx 10 and dz 0 give 90 degrees, facing
            // +x.
            float angle = Mathf.Atan2(dx, dz);
            Quaternion quat = Quaternion.Euler(new Vector3(0, angle * Mathf.Rad2Deg, 0));
            Quaternion rotate = Quaternion.Slerp(mTransform.rotation, quat, deltaTime);
            mRigidbody.MoveRotation(rotate);
        }
        else
        {
            Quaternion quat = Quaternion.Euler(new Vector3(0, mTarget.eulerAngles.y, 0));
            Quaternion rotate = Quaternion.Slerp(mTransform.rotation, quat, deltaTime * 2);
            mRigidbody.MoveRotation(rotate);
        }

        base.FixedUpdate(deltaTime);
    }

    public override void Revive()
    {
        LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;

        if (player == null || player.UnitInfo == null || player.Dead)
            return;

        mTarget = player.Transform;

        base.Revive();
    }

    public override void OnDead()
    {
        PoolUnitHelper.DespawnUnit(mTransform);
    }
}
