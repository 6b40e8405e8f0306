/*
 * MonoBehaviour that creates the Unit subclass matching UnitType in Awake. It forwards Unity's
 * Start, Update and FixedUpdate to that unit, along with pool spawn and despawn events. It also
 * owns the unit's floating name box, taken from a pool when needed, shown and hidden with the
 * GameObject, and returned on despawn.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitInfo : MonoBehaviour
{
    private Transform mUnitNameTarget;
    private UnitNameBox mUnitNameBox;
    private Unit mUnit;
    
    /// <summary>
    /// These defaults apply unless set on the component. UnitType is read once in Awake, so
    /// changing it later does not swap the unit class.
    /// </summary>
    public int UnitID = 1000;
    public int Level = 1;
    public EUnitCamp UnitCamp = EUnitCamp.FRIEND;
    public EUnitType UnitType = EUnitType.POLICE;
    public bool AddUnitManager = true;
    public GameObject SmokeSmall;
    public GameObject SmokeBig;

    public UnitNameBox UnitNameBox
    {
        get { return mUnitNameBox; }
    }

    public Unit Unit
    {
        get { return mUnit; }
    }

    private void Awake()
    {
        // If this child is missing, UpdateUnitName returns early and the unit never gets a name
        // box.
        mUnitNameTarget = transform.Find("UnitBoxTarget");

        // A UnitType without a case leaves mUnit null, and every forwarding method then does
        // nothing.
        switch (UnitType)
        {
            case EUnitType.LOCAL_PLAYER:
                mUnit = new LocalPlayer(this);
                break;
            case EUnitType.OTHER_PLAYER:
                mUnit = new Player(this);
                break;
            case EUnitType.POLICE:
                mUnit = new Monster(this);
                break;
            case EUnitType.FLY:
                mUnit = new Fly(this);
                break;
            case EUnitType.RAMDOM_CAR:
                mUnit = new RamdomCar(this);
                break;
        }

        if (mUnit != null)
            mUnit.Init();
    }
    private void OnEnable()
    {
        if (mUnitNameBox != null)
            NGUITools.SetActive(mUnitNameBox.gameObject, true);
    }
    private void OnDisable()
    {
        if (mUnitNameBox != null)
            NGUITools.SetActive(mUnitNameBox.gameObject, false);
    }

    private void Start()
    {
        if (mUnit != null)
            mUnit.Start();
    }

    public void OnSpawned()
    {
        if (mUnit != null)
        {
            // Registration repeats on every spawn. The UnitManager lists accept duplicates, and
            // dying removes the unit again.
            if (AddUnitManager)
                Singleton<UnitManager>.Instance.Add(mUnit);

            mUnit.Revive();
            UpdateUnitName(string.Empty);
        }
    }

    public void OnDespawned()
    {
        // The name box is returned to its pool; the next spawn takes one of its own.
        if (mUnit != null && mUnitNameBox != null)
        {
            Singleton<UnitNameBoxPoolManager>.Instance.Recycle(mUnitNameBox);
            mUnitNameBox = null;
        }
    }

    private void Update()
    {
        if (mUnit != null)
            mUnit.Update(Time.deltaTime);
    }

    private void FixedUpdate()
    {
        if (mUnit != null)
            mUnit.FixedUpdate(Time.fixedDeltaTime);
    }

    public void UpdateUnitName(string name)
    {
        if (mUnitNameTarget == null)
            return;

        // A name box is created only while the unit has none; the name argument is not used.
        if (mUnitNameBox == null)
        {
            mUnitNameBox = Singleton<UnitNameBoxPoolManager>.Instance.Spawn(mUnitNameTarget);
        }
    }
}
