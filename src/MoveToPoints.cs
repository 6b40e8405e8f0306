/*
 * Drives a pooled vehicle straight from the first to the second waypoint of a bound list with
 * Rigidbody.MovePosition, halting within 0.3 units of the target or on touching a Player-tagged
 * object. Bind must run first, as it fetches the rigidbody and clears the stop flag. A tanker
 * explodes once per spawn on a player hit; OnSpawned repaints it white and OnDespawned rearms it.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MoveToPoints : MonoBehaviour
{
    public float Speed;
    public float Delay;
    public bool Tanker;

    private bool mBoom;
    private Rigidbody mRigidbody;
    private List<Transform> mWaypoints = new List<Transform>();
    private bool mStop = true;

    public void Bind(List<Transform> list)
    {
        mWaypoints = list;
        mRigidbody = this.transform.GetComponent<Rigidbody>();
        // The int overload of Random.Range excludes its max, so Delay is a whole number 0 to 4 and
        // Speed 5 to 9.
        Delay = UnityEngine.Random.Range(0, 5);
        Speed = UnityEngine.Random.Range(5, 10);
        // The list needs two or more entries: index 0 is the start pose, and index 1 is read as
        // the target every physics step.
        transform.position = mWaypoints[0].position;
        transform.rotation = mWaypoints[0].rotation;
        mStop = false;
    }

    public void OnSpawned()
    {
        if (Tanker)
        {
            MeshRenderer renderer = this.transform.GetComponentInChildren<MeshRenderer>();
            foreach (Material material in renderer.materials)
            {
                material.color = Color.white;
            }
        }
    }

    public void OnDespawned()
    {
        mBoom = false;
        mStop = true;
    }

    private void FixedUpdate()
    {
        if (mStop) return;

        if (Vector3.Distance(transform.position, mWaypoints[1].position) < 0.3f)
        {
            mStop = true;
            return;
        }

        // 计算单位方向向量
        Vector3 dir = mWaypoints[1].position - transform.position;
        // Step length is Speed times the fixed step, e.g. 5 × 0.02 = 0.1 units per tick.
        mRigidbody.MovePosition(transform.position + dir.normalized * Speed * Time.fixedDeltaTime);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.transform.CompareTag("Player")) return;
        mStop = true;
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.angularVelocity = Vector3.zero;
        // 油罐车爆炸
        if (!Tanker || mBoom) return;

        UnitInfo info = collision.transform.GetComponentInParent<UnitInfo>();
        if (info == null) return;

        Transform fire = PoolPrefabHelper.SpawnPrefab("Fx_Fire_Bomb", this.transform.position);
        PoolPrefabHelper.DespawnPrefab(fire, 3f);

        Vector3 pos = this.transform.position;
        Collider[] colliders = Physics.OverlapSphere(pos, 5);
        foreach (Collider coll in colliders)
        {
            Rigidbody rigid = coll.GetComponentInParent<Rigidbody>();
            // Every collider within radius 5 is processed, so a unit with several colliders in
            // range is pushed and hurt once per collider.
            if (rigid != null) rigid.AddExplosionForce(3000, pos, 0, 3);

            UnitInfo _info = coll.GetComponentInParent<UnitInfo>();
            if (_info != null)
            {
                _info.Unit.Hurt(50);
            }
        }

        {
            // Blackening the tanker marks it as exploded; OnSpawned restores white.
            MeshRenderer tankRenderer = this.transform.GetComponentInChildren<MeshRenderer>();
            foreach (Material material in tankRenderer.materials)
            {
                material.color = Color.black;
            }
            mBoom = true;
        }
    }
}
