/*
 * Shows a reward list by cloning a hidden ItemControl template into a grid, one clone per bound
 * item, gold amount or gem amount. Awake has to run first, because it finds the grid and the
 * template and hides the template, so later bind calls only add visible copies and re-lay out the
 * grid. A whole RewardBase is passed to UIHelper, which fills the same grid from the same
 * template.
 */
using UnityEngine;
using Client.Table;

public class RewardWnd : BaseWindow
{
    UIGrid mItemGrid;
    ItemControl mItemControl;

    public RewardWnd()
    {
    }

    public void BindRewardBase(RewardBase rewardBase)
    {
        UIHelper.AddRewardItems(rewardBase, mItemGrid, mItemControl.transform, false);
    }

    public void BindItemBaseID(int id)
    {
        ItemBase itemBase = Singleton<ItemBaseManager>.Instance.GetItem(id);
        // An unknown id adds nothing, and the grid keeps whatever children it already had.
        if (null == itemBase)
        {
            return;
        }

        GameObject itemControlGO = NGUITools.AddChild(mItemGrid.gameObject, mItemControl.gameObject);
        NGUITools.SetActive(itemControlGO, true);

        ItemControl itemCtrl = itemControlGO.GetComponent<ItemControl>();
        
        itemCtrl.SetItem(id);
        
        // Each bind call appends an entry rather than replacing one, so repeated calls stack
        // entries and the grid is re-laid out every time.
        mItemGrid.Reposition();
    }

    public void BindGold(int gold)
    {
        GameObject itemControlGO = NGUITools.AddChild(mItemGrid.gameObject, mItemControl.gameObject);
        NGUITools.SetActive(itemControlGO, true);

        ItemControl itemCtrl = itemControlGO.GetComponent<ItemControl>();

        itemCtrl.Gold = gold;

        mItemGrid.Reposition();
    }

    public void BindGem(int gem)
    {
        GameObject itemControlGO = NGUITools.AddChild(mItemGrid.gameObject, mItemControl.gameObject);
        NGUITools.SetActive(itemControlGO, true);

        ItemControl itemCtrl = itemControlGO.GetComponent<ItemControl>();

        itemCtrl.Gem = gem;

        mItemGrid.Reposition();
    }

    public override void OnClickClose(GameObject sender)
    {
        Window<RewardWnd>.Close();
    }

    void Awake()
    {
        this.mItemGrid = this.transform.GetComponent<UIGrid>("ItemGrid");
        this.mItemControl = this.transform.GetComponent<ItemControl>("ItemGrid/ItemControl");
        // The template stays inactive; only the clones made by AddChild are shown.
        NGUITools.SetActive(this.mItemControl.gameObject, false);
    }
}
