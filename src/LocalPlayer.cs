/*
 * Local-player unit that mirrors HP into the fight HUD, flags death for the lose window and tells
 * the level about revives.
 */
using UnityEngine;

public class LocalPlayer : Player
{
	public LocalPlayer(UnitInfo unitInfo)
        : base(unitInfo)
	{

	}

    public override void Init()
    {
        base.Init();
    }

    public override bool Hurt(int damage)
    {
        // The base result is ignored, so this returns true even when god mode or death blocked the
        // damage.
        base.Hurt(damage);

        if (mDead)
            FightLoseWnd.StateDead = 1;

        return true;
    }

    public override void AddHP(int damage)
    {
        base.AddHP(damage);

        if (Window<FightMainWnd>.Exist)
            Window<FightMainWnd>.Instance.BindHP(GetCurrentHP(), GetMaxHP());
    }

    public override void Revive()
    {
        if (BaseLevel.Instance != null)
            BaseLevel.Instance.OnRevive();

        base.Revive();
    }
}
