/*
 * Police-car unit whose HP and attack come from a table row picked by unit ID and level. Running
 * out of HP kills it and counts a destroyed police car in the level.
 */
using UnityEngine;

public class Monster : Unit
{
    private int mCurHP;
    private MonsterAttrib mMonsterAttrib;

	public Monster(UnitInfo unitInfo)
        : base(unitInfo)
	{

	}

    public override void Init()
    {
        base.Init();

        mMonsterAttrib = Singleton<MonsterAttribManager>.Instance.GetItem(UnitID, Level);
        // Full HP is read only after the table row is loaded and base.Init has created the buff
        // manager, because GetMaxHP needs both.
        mCurHP = GetMaxHP();
    }

    public override int GetAttrib(EPA idx)
    {
        int attribute = 0;

        switch (idx)
        {
            case EPA.HP_CURRENT:
                // Current HP bypasses the buff manager. Every other index goes through Apply, and
                // an unknown index goes through as 0.
                return mCurHP;
            case EPA.HP_MAX:
                attribute = mMonsterAttrib.HPMax;
                break;
            case EPA.ATTACK:
                attribute = mMonsterAttrib.AttackDamage;
                break;
        }

        return mBuffManager.Apply(idx, attribute);
    }

    public override bool Hurt(int damage)
    {
        if (mDead)
            return false;

        AddHP(-damage);
        return base.Hurt(damage);
    }

    public override void AddHP(int damage)
    {
        int result = damage + mCurHP;

        // Example: at 120 HP with max 200, 50 damage leaves 70. Healing past 200 clamps to 200,
        // and reaching 0 or below kills the unit.
        if (result >= GetMaxHP())
        {
            result = GetMaxHP();
        }

        if (result <= 0)
        {
            mCurHP = 0;
            SetIsDead(true);

            if (BaseLevel.Instance != null)
                BaseLevel.Instance.AddPoliceCar();
        }
        else
        {
            mCurHP = result;
        }

        base.AddHP(damage);
    }

    public override void Revive()
    {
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
