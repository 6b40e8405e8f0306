/*
 * Shared base for units, wrapping a UnitInfo component. Init caches the transform, table row, car
 * controller, AI, rigidbody and a buff manager, and subclasses supply HP and attributes through
 * the virtual getters. HP changes drive the smoke effects. SetIsDead(true) tears down buffs,
 * unregisters non-player units and runs OnDead, which blasts and damages nearby units, blackens
 * the wreck, stops the car and awards score. Revive undoes the colour and AI changes.
 */
using UnityEngine;
using Client.Table;

public abstract class Unit
{
    protected UnitInfo mUnitInfo;
    protected UnitBase mUnitBase;
    protected VehicleParent mCarController;
    protected FollowAI mFollowAI;
    protected Rigidbody mRigidbody;
    protected BuffManager mBuffManager;       //Buff管理
    protected Transform mTransform;

    protected bool mInitialized;              //是否已经初始化
    protected bool mDead;       //是否死亡
    protected bool mGod;        //是否无敌
    protected int mGoldMultipy;       //金币倍数

    public Unit(UnitInfo unitInfo)
    {
        mUnitInfo = unitInfo;
    }

    public bool God
    {
        get { return mGod; }
        set { mGod = value; }
    }

    public int GoldMultipy
    {
        get{ return mGoldMultipy; }
        set{ mGoldMultipy = value; }
    }

    public UnitInfo UnitInfo
    {
        get { return mUnitInfo; }
    }

    public UnitBase UnitBase
    {
        get { return mUnitBase; }
    }

    public VehicleParent CarController
    {
        get { return mCarController; }
    }

    public FollowAI FollowAI
    {
        get { return mFollowAI; }
    }

    public Rigidbody Rigidbody
    {
        get { return mRigidbody; }
    }

    public BuffManager BuffManager
    {
        get { return mBuffManager; }
    }

    public int UnitID
    {
        get { return mUnitInfo.UnitID; }
    }

    public int Level
    {
        get { return mUnitInfo.Level; }
    }

    public EUnitCamp UnitCamp
    {
        get { return mUnitInfo.UnitCamp; }
    }

    public EUnitType UnitType
    {
        get { return mUnitInfo.UnitType; }
    }

    public Transform Transform
    {
        get { return mTransform; }
    }

    /// <summary>
    /// Reports the inspector flag from UnitInfo, not mInitialized.
    /// </summary>
    public bool Initialization
    {
        get { return mUnitInfo.AddUnitManager; }
    }

    public bool Dead
    {
        get { return mDead; }
    }

    public virtual int GetCurrentHP()
    {
        return 0;
    }

    public virtual int GetMaxHP()
    {
        return 0;
    }

    public virtual void AddHP(int value)
    {
        // Below 30% shows big smoke, below 60% shows small smoke, and otherwise neither shows; 70
        // of 200 is 35%, so small smoke. With max HP 0, as in this base class, 0/0 is NaN, which
        // fails both tests and hides both smokes.
        float hpPercent = (float)GetCurrentHP() / (float)GetMaxHP();

        if (hpPercent < 0.3f)
        {
            if (mUnitInfo.SmokeSmall != null)
                mUnitInfo.SmokeSmall.SetActive(false);

            if (mUnitInfo.SmokeBig != null)
                mUnitInfo.SmokeBig.SetActive(true);
        }
        else if(hpPercent < 0.6f)
        {
            if (mUnitInfo.SmokeSmall != null)
                mUnitInfo.SmokeSmall.SetActive(true);

            if (mUnitInfo.SmokeBig != null)
                mUnitInfo.SmokeBig.SetActive(false);
        }
        else
        {
            if (mUnitInfo.SmokeSmall != null)
                mUnitInfo.SmokeSmall.SetActive(false);

            if (mUnitInfo.SmokeBig != null)
                mUnitInfo.SmokeBig.SetActive(false);
        }
    }

    public virtual int GetAttrib(EPA idx)
    {
        return 0;
    }

    public virtual void Revive()
    {
        // Only the first MeshRenderer found among the children is recoloured, back to white after
        // OnDead turned it black.
        MeshRenderer meshRenderer = mTransform.GetComponentInChildren<MeshRenderer>();
        foreach (Material mat in meshRenderer.materials)
        {
            mat.color = Color.white;
        }
        if (mFollowAI != null)
            mFollowAI.enabled = true;
    }

    public virtual void Init()
    {
        // Only this base part is guarded; subclass Init bodies still rerun on a second call.
        if (mInitialized)
            return;

        mTransform = mUnitInfo.transform;
        mUnitBase = Singleton<UnitBaseManager>.Instance.GetItem(UnitID);
        mCarController = mTransform.GetComponent<VehicleParent>();
        mFollowAI = mTransform.GetComponent<FollowAI>();

        mRigidbody = mTransform.GetComponent<Rigidbody>();

        // The buff manager must exist before any subclass GetAttrib call, since every buffed value
        // passes through it.
        mBuffManager = new BuffManager(this);

        // UnitInfo.OnSpawned also registers units whose AddUnitManager flag is set.
        if (MainScript.Instance == null)
            Singleton<UnitManager>.Instance.Add(this);

        // UnitInfo.Awake sets its name target before constructing the unit, so this call can spawn
        // the name box.
        mUnitInfo.UpdateUnitName(string.Empty);

        mInitialized = true;
    }

    public virtual void Start()
    {

    }

    public virtual void Update(float deltaTime)
    {
        if (mBuffManager != null)
            mBuffManager.Update(deltaTime);
    }

    public virtual void FixedUpdate(float deltaTime)
    {

    }

    public virtual bool Hurt(int damage)
    {
        return true;
    }

    public void SetIsDead(bool value)
    {
        // Repeated calls with the same value do nothing, so the death effects and OnDead fire once
        // per death.
        if (mDead == value)
            return;

        mDead = value;

        if (mDead)
        {
            if (mBuffManager != null)
                mBuffManager.OnDestory();

            // The local player stays registered when it dies.
            if (UnitType != EUnitType.LOCAL_PLAYER)
                // 从unit管理中删掉该警车
                Singleton<UnitManager>.Instance.Destroy(this);

            OnDead();
        }
    }

    public virtual void OnDead()
    {
        // Non-player wrecks go back to the pool with a delay of 4; the local player's object
        // stays.
        if (UnitType != EUnitType.LOCAL_PLAYER)
            PoolUnitHelper.DespawnUnit(mTransform, 4);

        PoolPrefabHelper.DespawnPrefab(
            PoolPrefabHelper.SpawnPrefab("Fx_Fire_Bomb", mTransform.position),
            3);

        Vector3 pos = mTransform.position;

        // Each collider hit is handled separately, so a unit with several colliders in range is
        // pushed and hurt once per collider.
        Collider[] colliders = Physics.OverlapSphere(pos, 3f);
        foreach (Collider collider in colliders)
        {
            Rigidbody rigidbody = collider.GetComponentInParent<Rigidbody>();
            if (rigidbody != null)
                rigidbody.AddExplosionForce(500f, pos, 0f, 3f);

            UnitInfo unitInfo = collider.GetComponentInParent<UnitInfo>();
            if (unitInfo != null)
            {
                // Units within 3 units take 50 damage; the wreck itself is already dead and ignores it.
                unitInfo.Unit.Hurt(50);
            }
        }

        MeshRenderer meshRenderer = mTransform.GetComponentInChildren<MeshRenderer>();
        foreach (Material mat in meshRenderer.materials)
        {
            mat.color = Color.black;
        }

        if (mFollowAI != null)
            mFollowAI.enabled = false;

        if (mCarController != null)
        {
            mCarController.SetAccel(0f);
            mCarController.SetBrake(0f);
            mCarController.SetEbrake(0f);
        }

        if (mRigidbody != null)
        {
            mRigidbody.velocity = Vector3.zero;
            mRigidbody.angularVelocity = Vector3.zero;
        }

        // Level bookkeeping runs even when the local player is gone. Only the score needs a live
        // player within 30 of the wreck, and it awards the table row's Fraction.
        if (GameLevel.Instance != null)
        {
            GameLevel.Instance.OnDead(this);

            LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;

            if (player == null || player.UnitInfo == null || player.Dead)
                return;

            if (Vector3.Distance(mTransform.position, player.Transform.position) < 30f)
                GameLevel.Instance.AddFraction(mUnitBase.Fraction);
        }
    }

    public void AddForce(int radius)
    {
        Vector3 pos = mTransform.position;

        Collider[] colliders = Physics.OverlapSphere(pos, radius);
        foreach (Collider collider in colliders)
        {
            // Colliders whose direct parent is this unit's transform are skipped; deeper children
            // of this unit are still pushed.
            if (collider.transform.parent != null)
                if (collider.transform.parent == mTransform)
                    continue;

            Rigidbody rigidbody = collider.GetComponentInParent<Rigidbody>();
            if (rigidbody != null)
                rigidbody.AddExplosionForce(3000f, pos, 0f, 3f);
        }
    }

    public void AddBuff(int id)
    {
        // Both AddBuff overloads do nothing until Init has created the buff manager.
        if (mBuffManager != null)
            mBuffManager.AddBuff(id);
    }

    public void AddBuff(BuffBase buffBase)
    {
        if (mBuffManager != null)
            mBuffManager.AddBuff(buffBase);
    }
}
