/*
 * Keeps the live buffs of one Unit. AddBuff replaces or refuses a buff with the same ID, spawns
 * its keep effect and plays its start effects, and Update moves keep effects, fires Delta ticks
 * and ends expired buffs. GOD and GOLD set flags on the unit while such a buff lasts, Apply adds
 * Keep buff bonuses to a stat, and Trigger performs the one-shot HP_CURRENT and DEAD effects.
 * OnDestory drops every buff and resets the unit's flags.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 单位身上的Buff。每个Buff持续Time毫秒(Once为0时下一帧结束)，加上时起效一次，Delta类型再每Delta毫秒起效一次；
/// GOD/GOLD在持续期间生效，Keep类型的其它属性由Apply按Multipy(百分比)和Add加成。
/// 同ID的Buff还在时：Override非0顶掉旧的重新计时，为0则新的不加。
/// </summary>
public class BuffManager
{
    private class Buff
    {
        public BuffBase Base;
        /// <summary>
        /// Table times are in milliseconds and are converted to seconds on creation.
        /// </summary>
        public float Time;          //剩余时间(秒)
        public float Delta;         //距下次起效(秒)
        public Transform Keep;      //持续特效
    }

    private Unit mUnit;
    private List<Buff> mBuffs = new List<Buff>();

    public BuffManager(Unit unit)
    {
        mUnit = unit;
    }

    public void AddBuff(int id)
    {
        BuffBase buffBase = Singleton<BuffBaseManager>.Instance.GetItem(id);
        if (buffBase == null)
        {
            Debug.LogErrorFormat("AddBuff: 找不到表格数据BuffBase[{0}]", id);
            return;
        }
        AddBuff(buffBase);
    }

    public void AddBuff(BuffBase buffBase)
    {
        if (buffBase == null || mUnit.Dead)
            return;

        // Only one buff per ID is alive at a time.
        Buff old = mBuffs.Find(x => x.Base.ID == buffBase.ID);
        if (old != null)
        {
            // Override 0 leaves the running buff untouched, including its remaining time.
            if (buffBase.Override == 0)
                return;
            mBuffs.Remove(old);
            // The old buff is removed without End, so its end effect does not play and GOD and
            // GOLD are not recomputed; the new buff sets them again below.
            PoolPrefabHelper.DespawnPrefab(old.Keep);
        }

        Buff buff = new Buff();
        buff.Base = buffBase;
        // Time 5000 and Delta 1000 give a 5 second lifetime with a tick every second.
        buff.Time = buffBase.Time * 0.001f;
        buff.Delta = buffBase.Delta * 0.001f;
        if (!string.IsNullOrEmpty(buffBase.KeepEffect))
            buff.Keep = PoolPrefabHelper.SpawnPrefab(buffBase.KeepEffect, mUnit.Transform.position);
        mBuffs.Add(buff);

        PlayEffect(buffBase.Effect);
        if (!string.IsNullOrEmpty(buffBase.Sound))
            Singleton<SoundManager>.Instance.PlaySound(buffBase.Sound, 1f);

        switch (buffBase.AttribEffect)
        {
            case "GOD":
                mUnit.God = true;
                break;
            case "GOLD":
                // With several GOLD buffs, the last one added sets the multiplier.
                mUnit.GoldMultipy = buffBase.Multipy;
                break;
        }

        // Each buff fires its one-shot effect once when added, before any Delta tick.
        Trigger(buffBase);
    }

    /// <summary>Keep类型Buff对该属性的加成</summary>
    public int Apply(EPA idx, int value)
    {
        string name = idx.ToString();
        int result = value;
        foreach (Buff buff in mBuffs)
        {
            if (buff.Base.Type == (int)EBuffType.Keep && buff.Base.AttribEffect == name)
                result += value * buff.Base.Multipy / 100 + buff.Base.Add;
        }
        return result;
    }

    public void Update(float deltaTime)
    {
        // 起效可能让单位死亡并清空列表，所以遍历副本
        foreach (Buff buff in mBuffs.ToArray())
        {
            // Skips a buff that an earlier trigger in this pass removed.
            if (!mBuffs.Contains(buff))
                continue;

            if (buff.Keep != null)
                buff.Keep.position = mUnit.Transform.position;

            if (buff.Base.Type == (int)EBuffType.Delta && buff.Base.Delta > 0)
            {
                buff.Delta -= deltaTime;
                if (buff.Delta <= 0f)
                {
                    // The period is added rather than reset, so overshoot carries to the next
                    // tick; at most one tick fires per frame even if deltaTime spans several
                    // periods.
                    buff.Delta += buff.Base.Delta * 0.001f;
                    Trigger(buff.Base);
                    // Stops here if the tick removed this buff.
                    if (!mBuffs.Contains(buff))
                        continue;
                }
            }

            // Lifetime counts down after any tick, so a tick that lands on the expiry frame still
            // fires; a Time of 0 ends the buff on the first Update after it is added.
            buff.Time -= deltaTime;
            if (buff.Time <= 0f)
                End(buff);
        }
    }

    /// <summary>死亡时清掉所有Buff</summary>
    public void OnDestory()
    {
        foreach (Buff buff in mBuffs)
            PoolPrefabHelper.DespawnPrefab(buff.Keep);
        mBuffs.Clear();
        mUnit.God = false;
        mUnit.GoldMultipy = 0;
    }

    private void End(Buff buff)
    {
        mBuffs.Remove(buff);
        PoolPrefabHelper.DespawnPrefab(buff.Keep);
        PlayEffect(buff.Base.EndEffect);

        switch (buff.Base.AttribEffect)
        {
            case "GOD":
                // GOD stays on while any other GOD buff remains.
                mUnit.God = mBuffs.Exists(x => x.Base.AttribEffect == "GOD");
                break;
            case "GOLD":
                // A GoldMultipy of 0 means PickGold applies no multiplier.
                if (!mBuffs.Exists(x => x.Base.AttribEffect == "GOLD"))
                    mUnit.GoldMultipy = 0;
                break;
        }
    }

    /// <summary>一次性的效果：修理加血，爆炸冲开周围</summary>
    private void Trigger(BuffBase buffBase)
    {
        switch (buffBase.AttribEffect)
        {
            case "HP_CURRENT":
                mUnit.AddHP(buffBase.Add);
                break;
            case "DEAD":
                mUnit.AddForce(buffBase.Add);
                break;
        }
    }

    private void PlayEffect(string name)
    {
        if (!string.IsNullOrEmpty(name))
            PoolPrefabHelper.DespawnPrefab(PoolPrefabHelper.SpawnPrefab(name, mUnit.Transform.position), 3f);
    }
}
