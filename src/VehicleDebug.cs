/*
 * Each physics step, destroys the vehicle's unit when it drops below a height or strays too far
 * from the local player, and damages it while it stays off the ground too long. For the local
 * player, it also counts down a catch timer while the car is slow and a live police unit is close,
 * and calls the level's lose handler when that timer runs out. Collisions deal damage too, limited
 * by a cooldown.
 */
using UnityEngine;

public class VehicleDebug : MonoBehaviour
{
    public float   fallLimit        = -10f;
    public float   fallDistance     = 100f;
    public float   collisionTimeGap = 0.5f;
    public float   groundTimeGap    = 0.2f;
    public float   mphTimeGap       = 3f;
    public float   minMPH           = 20f;
    public float   radius           = 1.5f;
    
    private UnitInfo    mUnitInfo;
    private Unit        mLocalPlayer;
    private VehicleParent mVehicleParent;
    /// <summary>
    /// Countdown timers in seconds. Each one fires when it reaches zero and then refills to its
    /// matching gap.
    /// </summary>
    private float       hitTime;
    private float       groundTime;
    private float       mphTime;

    void Start()
    {
        mUnitInfo = transform.GetComponent<UnitInfo>();
        mLocalPlayer = Singleton<UnitManager>.Instance.LocalPlayer;
        mVehicleParent = GetComponent<VehicleParent>();
        // Starting full means collisions are ignored for the first collisionTimeGap seconds.
        hitTime  = collisionTimeGap;
        groundTime = groundTimeGap;
        mphTime = mphTimeGap;
    }
    
    void FixedUpdate()
    {
        if(mUnitInfo != null && !mUnitInfo.Unit.Dead && mLocalPlayer != null && !mLocalPlayer.Dead)
        {
            if(transform.position.y < fallLimit || Vector3.Distance(transform.position, mLocalPlayer.Transform.position) > fallDistance)
            {
                mUnitInfo.Unit.SetIsDead(true);
                FightLoseWnd.StateDead = 2;
                return;
            }
        }

        // OnCollisionEnter acts only once this cooldown has reached zero.
        hitTime = Mathf.Max(0f, hitTime - Time.fixedDeltaTime);
        if(mVehicleParent.groundedWheels < 2)
        {
            groundTime = Mathf.Max(0f, groundTime - Time.fixedDeltaTime);
            // With a 0.2 s gap and a 0.02 s step, ten steps with fewer than two grounded wheels
            // deal 50 damage, then the timer restarts.
            if(groundTime == 0f)
            {
                groundTime = groundTimeGap;
                mUnitInfo.Unit.Hurt(50);
            }
        }
        else
        {
            groundTime = groundTimeGap;
        }
        
        if(mUnitInfo.UnitType == EUnitType.LOCAL_PLAYER)
        {
            // Multiplying by 2.23694 turns m/s into mph, so 8 m/s gives about 17.9 mph, which is
            // under the default 20.
            if(GameLevel.Instance != null && GameLevel.Instance.UpdateLevelTime && !mUnitInfo.Unit.God && !mUnitInfo.Unit.Dead && mVehicleParent.velMag * 2.23694f < minMPH)
            {
                Collider[] cs = Physics.OverlapSphere(transform.position, radius, 1 << 12);
                foreach(Collider col in cs)
                {
                    if(col.transform.CompareTag("Player"))
                    {
                        UnitInfo info = col.GetComponentInParent<UnitInfo>();
                        if(info != null && !info.Unit.Dead && info.UnitType == EUnitType.POLICE)
                        {
                            // The break makes the timer drop at most once per step, however many
                            // police are near.
                            mphTime = Mathf.Max(0f, mphTime - Time.fixedDeltaTime);
                            break;
                        }
                    }
                }

                // If the car is slow but no police are in range, the timer holds its value rather
                // than refilling.
                if(mphTime == 0f)
                {
                    mphTime = mphTimeGap;
                    FightLoseWnd.StateDead = 0;
                    GameLevel.Instance.OnLose();
                }
            }
            else
            {
                mphTime = mphTimeGap;
            }
            
            mUnitInfo.UnitNameBox.SetCatch(mphTime, mphTimeGap);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if(hitTime != 0f)
            return;
        
        if(mUnitInfo == null || mUnitInfo.Unit.Dead)
            return;
        
        if(col.gameObject.layer == 11 || col.gameObject.layer == 13)
            return;
        
        hitTime = collisionTimeGap;
        UnitInfo info = col.transform.GetComponentInParent<UnitInfo>();
        if(info == null || info.UnitType != EUnitType.POLICE)
        {
            // The integer Random.Range excludes its upper bound, so damage is 20 to 99.
            mUnitInfo.Unit.Hurt(Random.Range(20, 100));
        }
        else
        {
            // A negative attack value is clamped to zero damage.
            mUnitInfo.Unit.Hurt(Mathf.Max(0, info.Unit.GetAttrib(EPA.ATTACK)));
        }
    }

    void OnDrawGizmosSelected()
    {
        GizmosExtra.DrawWireCylinder(transform.position + Vector3.up, Vector3.up, radius, 2f);
    }

}
