/*
 * Static helpers for the game's NGUI windows. AddRewardItems clones a template item cell into a
 * grid for the gold, the gems and each item pair of a reward, then lays the grid out.
 * GetQualityColor turns a quality number into a hex colour, and GetLevelUpGold scales a level's
 * gold by quality. The skill helpers share mOrigin, which caches each buff's first-seen Add,
 * Multipy and Time values by buff ID. GetSkillEffect computes from those cached values, and
 * GetSkillDesc builds localized text from it, using GetSkillCDTime for GOLD.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Table;

public static class UIHelper
{
    /// <summary>
    /// 在grid下按模板克隆奖励格子：金币、钻石、Items里每对[道具ID|数量]。
    /// clear为true时先清掉grid里旧的格子(只有结算界面的任务奖励传true，防止同一个grid里重复叠加)。
    /// </summary>
    public static void AddRewardItems(RewardBase reward, UIGrid grid, Transform template, bool clear)
    {
        if (clear)
        {
            // The child list is built before any child is destroyed, so removing children does not
            // disturb the loop.
            foreach (Transform child in grid.GetChildList())
                NGUITools.Destroy(child.gameObject);
        }

        // With clear true, a null reward still empties the grid; with clear false it changes
        // nothing, and Reposition is skipped either way.
        if (reward == null)
            return;

        if (reward.Gold > 0)
            AddItem(grid, template).Gold = reward.Gold;

        if (reward.Gem > 0)
            AddItem(grid, template).Gem = reward.Gem;

        if (reward.Items != null)
        {
            // Items holds [id, count] pairs; the i + 1 bound drops a trailing unpaired ID, so
            // length 5 yields pairs starting at 0 and 2 only.
            for (int i = 0; i + 1 < reward.Items.Length; i += 2)
                AddItem(grid, template).SetItem(reward.Items[i], reward.Items[i + 1]);
        }

        grid.Reposition();
    }

    private static ItemControl AddItem(UIGrid grid, Transform template)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, template.gameObject);
        // The clone is activated whatever the template's own active state is.
        NGUITools.SetActive(go, true);
        return go.GetComponent<ItemControl>();
    }

    /// <summary>品质颜色(NGUI的[RRGGBB])：绿、蓝、紫、橙</summary>
    public static string GetQualityColor(int quality)
    {
        switch ((EItemQuality)quality)
        {
            case EItemQuality.GREEN: return "00FF00";
            case EItemQuality.BLUE: return "00BFFF";
            case EItemQuality.PURPLE: return "C040FF";
            case EItemQuality.ORANGE: return "FF9900";
        }
        // Any other number, including out-of-range ones, gives white.
        return "FFFFFF";
    }

    /// <summary>升级金币 = 该等级的Gold × 品质(1~4)</summary>
    public static int GetLevelUpGold(PlayerLevelUp levelUp, int quality)
    {
        // For example, Gold 150 at quality 3 gives 450.
        return levelUp.Gold * quality;
    }

    // 技能规则(都按Buff表里原来的数值算，FightMainWnd会把结果写回共用的BuffBase，所以第一次见到时记下原值):
    // 冷却 = 30秒，每升一级少1秒，最少10秒；
    // HP_CURRENT修复量、DEAD冲击半径 = Add × (1 + 10% × (等级-1))；
    // GOLD金币倍数 = Multipy + (等级-1)/5，持续整个冷却；GOD无敌毫秒 = Time + 200 × (等级-1)。
    private static Dictionary<int, int[]> mOrigin = new Dictionary<int, int[]>();

    private static int[] Origin(BuffBase buff)
    {
        int[] origin;
        // The first call for a buff ID stores its current fields; later calls for that ID ignore
        // whatever the object holds then.
        if (!mOrigin.TryGetValue(buff.ID, out origin))
        {
            origin = new int[] { buff.Add, buff.Multipy, buff.Time };
            mOrigin[buff.ID] = origin;
        }
        return origin;
    }

    public static float GetSkillCDTime(int skillLv, Skill skill, BuffBase buff)
    {
        // Called only to record the buff's originals; the cooldown itself ignores skill and buff.
        // Level 1 gives 30, level 12 gives 19, and from level 21 on it stays at 10.
        Origin(buff);
        return Mathf.Max(10f, 30f - (skillLv - 1));
    }

    public static int GetSkillEffect(int skillLv, Skill skill, BuffBase buff)
    {
        int[] origin = Origin(buff);
        switch (buff.AttribEffect)
        {
            case "HP_CURRENT":
            case "DEAD":
                // Integer math truncates: Add 50 at level 4 gives 50 × 130 / 100 = 65.
                return origin[0] * (100 + 10 * (skillLv - 1)) / 100;
            case "GOLD":
                // Integer division gives steps: levels 1 to 5 add 0 and levels 6 to 10 add 1, so
                // Multipy 2 at level 7 gives 3.
                return origin[1] + (skillLv - 1) / 5;
            case "GOD":
                // In milliseconds: Time 3000 at level 3 gives 3400.
                return origin[2] + 200 * (skillLv - 1);
        }
        // Any other effect returns the original Add, whatever the level.
        return origin[0];
    }

    public static string GetSkillDesc(int skillLv, Skill skill, BuffBase buff)
    {
        int effect = GetSkillEffect(skillLv, skill, buff);
        switch (buff.AttribEffect)
        {
            case "HP_CURRENT":
                return string.Format(Localization.Get("修复{0}点耐久"), effect);
            case "DEAD":
                return string.Format(Localization.Get("冲开{0}米内的车辆"), effect);
            case "GOLD":
                return string.Format(Localization.Get("{0}秒内金币x{1}"), GetSkillCDTime(skillLv, skill, buff), effect);
            case "GOD":
                // Converts milliseconds to seconds with at most one decimal: 3400 shows 3.4 and
                // 3000 shows 3.
                return string.Format(Localization.Get("无敌{0}秒"), (effect * 0.001f).ToString("0.#"));
        }
        // An unknown effect falls back to the buff's own localized Desc.
        return Localization.Get(buff.Desc);
    }
}
