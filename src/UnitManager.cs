/*
 * Registry of live units. It keeps the single local player and fly, and sorts police units into
 * four lists by the car type in their table row. Units register through Add, leave through Destroy
 * when killed, and Clear empties everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitManager : Singleton<UnitManager>
{
    private LocalPlayer mLocalPlayer;
    private Fly mFly;

    //普通警车,装甲警车,重甲警车
    private List<Unit> mPoliceCar = new List<Unit>();
    private List<Unit> mArmoredCar = new List<Unit>();
    private List<Unit> mHeavyArmoredCar = new List<Unit>();
    private List<Unit> mTank = new List<Unit>();
    
    public LocalPlayer LocalPlayer
    {
        get { return mLocalPlayer; }
    }

    public Fly Fly
    {
        get { return mFly; }
    }

    public List<Unit> PoliceCar
    {
        get { return mPoliceCar; }
    }

    public List<Unit> ArmoredCar
    {
        get { return mArmoredCar; }         
    }

    public List<Unit> HeavyArmoredCar
    {
        get { return mHeavyArmoredCar; }
    }

    public List<Unit> Tank
    {
        get { return mTank; }
    }

    public void Add(Unit unit)
    {
        // The as-cast yields null if a unit typed LOCAL_PLAYER is not a LocalPlayer instance; the
        // same holds for FLY.
        if (unit.UnitType == EUnitType.LOCAL_PLAYER)
        {
            mLocalPlayer = (unit as LocalPlayer);
        }

        if(unit.UnitType == EUnitType.FLY)
        {
            mFly = unit as Fly;
        }

        // Other unit types, and police car types outside the four cases, are not stored in any
        // list.
        if (unit.UnitType == EUnitType.POLICE)
        {
            switch ((ECarType)unit.UnitBase.CarType)
            {
                case ECarType.POLICE_CAR:
                    mPoliceCar.Add(unit);
                    break;
                case ECarType.ARMORED_CAR:
                    mArmoredCar.Add(unit);
                    break;
                case ECarType.HEAVY_ARMORED_CAR:
                    mHeavyArmoredCar.Add(unit);
                    break;
                case ECarType.TANK:
                    mTank.Add(unit);
                    break;
            }
        }
    }

    public void Destroy(Unit unit)
    {
        // The fly reference is not cleared here; only Clear resets it.
        if (unit == mLocalPlayer)
            mLocalPlayer = null;

        // List.Remove drops only the first match, so a unit added twice stays listed once.
        mPoliceCar.Remove(unit);
        mArmoredCar.Remove(unit);
        mHeavyArmoredCar.Remove(unit);
        mTank.Remove(unit);
    }

    public void Clear()
    {
        mLocalPlayer = null;
        mFly = null;
        mPoliceCar.Clear();
        mArmoredCar.Clear();
        mHeavyArmoredCar.Clear();
        mTank.Clear();
    }
}
