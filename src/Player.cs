/*
 * Player-car unit. Init picks the attribute row from the saved role, or from the unit ID when
 * there is no save data. It picks the level-up row from the owned item's level, and max HP grows
 * by that row's percentage. Damage is blocked by god mode or death, and HP changes are clamped
 * between zero and max.
 */
using UnityEngine;

public class Player : Unit
{
    private int mCurHP;
    private PlayerAttrib mMainAttrib;
    private PlayerLevelUp mLevelUp;

    public Player(UnitInfo unitInfo)
        : base(unitInfo)
	{

	}

    public override void Init()
    {
        base.Init();

        if (Singleton<PlayerDataManager>.Instance.Data == null)
        {
            mMainAttrib = Singleton<PlayerAttribManager>.Instance.GetItem(mUnitInfo.UnitID);
            mLevelUp = Singleton<PlayerLevelUpManager>.Instance.GetItem(1);
        }
        else
        {
            mMainAttrib = Singleton<PlayerAttribManager>.Instance.GetItem(Singleton<PlayerDataManager>.Instance.Data.Role);

            Item item = Singleton<PlayerDataManager>.Instance.Cars.FindItem(Singleton<PlayerDataManager>.Instance.Data.Role);
            // A role with no owned item falls back to level-up row 1.
            if (item == null)
                mLevelUp = Singleton<PlayerLevelUpManager>.Instance.GetItem(1);
            else
                mLevelUp = Singleton<PlayerLevelUpManager>.Instance.GetItem(item.Level);
        }

        mCurHP = GetMaxHP();
    }

    public override int GetAttrib(EPA idx)
    {
        int attribute = 0;

        switch (idx)
        {
            case EPA.HP_CURRENT:
                return mCurHP;
            case EPA.HP_MAX:
                // Example: HPMax 130 with a level-up HP of 5 adds ceil(6.5) = 7, so max HP is 137.
                attribute = mMainAttrib.HPMax + Mathf.CeilToInt(mMainAttrib.HPMax * (mLevelUp.HP * 0.01f));
                break;
            case EPA.ATTACK:
                attribute = mMainAttrib.AttackDamage;
                break;
        }

        return mBuffManager.Apply(idx, attribute);
    }

    public override bool Hurt(int damage)
    {
        if (mGod)
            return false;

        if (Dead)
            return false;

        // AddHP is virtual, so for a LocalPlayer this also refreshes the HUD.
        AddHP(-damage);
        return base.Hurt(damage);

    }

    public override void AddHP(int damage)
    {
        int result = damage + mCurHP;

        if (result >= GetMaxHP())
        {
            result = GetMaxHP();
        }

        if (result <= 0)
        {
            mCurHP = 0;
            SetIsDead(true);
        }
        else
        {
            mCurHP = result;
        }

        base.AddHP(damage);
    }

    public override void Revive()
    {
        // Death is cleared before healing. AddHP from 0 adds max HP, which the clamp holds at
        // exactly max.
        SetIsDead(false);
        AddHP(GetMaxHP());

        base.Revive();
    }

    public override int GetCurrentHP()
    {
        return GetAttrib(EPA.HP_CURRENT);
    }

    public override int GetMaxHP()
    {
        return GetAttrib(EPA.HP_MAX);
    }
}
