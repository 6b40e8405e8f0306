/*
 * Fills an item cell: each setter records which item or skill it shows, then Show writes the icon
 * name, the localized name and the count text into the SpriteIcon, LabelName and LabelNum
 * children. Item setters look rows up in ItemBaseManager and the skill setter in SkillManager,
 * clearing the other reference so at most one of ItemBase and SkillBase is set. Gold and Gem only
 * write a fixed icon, a label and the amount, leaving the recorded ID and rows untouched.
 */
using UnityEngine;
using Client.Table;

/// <summary>
/// 道具/奖励/技能格子：在自己的子节点SpriteIcon、LabelName、LabelNum上显示图标、名字和数量
/// </summary>
public class ItemControl : MonoBehaviour
{
    private int mID;
    private ItemBase mItemBase;
    private Skill mSkillBase;

    public int ID
    {
        get { return mID; }
    }

    public ItemBase ItemBase
    {
        get { return mItemBase; }
    }

    public Skill SkillBase
    {
        get { return mSkillBase; }
    }

    public int Gold
    {
        set { Show("Gold", Localization.Get("金币"), value.ToString()); }
    }

    public int Gem
    {
        set { Show("Gem", Localization.Get("钻石"), value.ToString()); }
    }

    /// <summary>只显示道具，不显示数量</summary>
    public void SetItem(int itemId)
    {
        // Empty count text clears LabelNum.
        SetItem(itemId, Singleton<ItemBaseManager>.Instance.GetItem(itemId), string.Empty);
    }

    public void SetItem(int itemId, int num)
    {
        SetItem(itemId, Singleton<ItemBaseManager>.Instance.GetItem(itemId), num.ToString());
    }

    public void SetItem(ItemBase itemBase, int num)
    {
        // The ID is read from itemBase, so a null row throws here.
        SetItem(itemBase.ID, itemBase, num.ToString());
    }

    /// <summary>车的技能：ID是车的ID</summary>
    public void SetSkillItem(int carId, int skillLv)
    {
        mID = carId;
        mItemBase = null;
        mSkillBase = Singleton<SkillManager>.Instance.GetItem(carId);
        // An unknown car ID is still recorded, but the labels keep whatever they showed before.
        if (mSkillBase != null)
            Show(mSkillBase.Icon, Localization.Get(mSkillBase.Name), string.Format("Lv.{0}", skillLv));
    }

    private void SetItem(int itemId, ItemBase itemBase, string num)
    {
        mID = itemId;
        mItemBase = itemBase;
        mSkillBase = null;
        // An unknown item keeps its ID, sets ItemBase to null and leaves the display unchanged.
        if (itemBase != null)
            Show(itemBase.Icon, Localization.Get(itemBase.Name), num);
    }

    private void Show(string icon, string name, string num)
    {
        // A missing child is skipped, so a cell may leave out any of the three.
        UISprite spriteIcon = transform.GetComponent<UISprite>("SpriteIcon");
        UILabel labelName = transform.GetComponent<UILabel>("LabelName");
        UILabel labelNum = transform.GetComponent<UILabel>("LabelNum");

        if (spriteIcon != null)
            spriteIcon.spriteName = icon;
        if (labelName != null)
            labelName.text = name;
        if (labelNum != null)
            labelNum.text = num;
    }
}
