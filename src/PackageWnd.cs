/*
 * Lists the player's package items in a grid, cloning a hidden row template for each item, and
 * lets certain items be used in place. After a successful use the whole grid is rebuilt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PackageWnd : BaseWindow
{
    UIGrid mItemGrid;
    ItemControl mItemControl;

    public override bool ResourcesWnd
    {
        get
        {
            return true;
        }
    }

    public override void OnClickClose(GameObject sender)
    {
        Window<PackageWnd>.Close();
    }

    void Awake()
    {
        mItemGrid = transform.GetComponent<UIGrid>("Scroll View/ItemGrid");
        mItemControl = transform.GetComponent<ItemControl>("Scroll View/ItemGrid/ItemControl");

        // The template row stays hidden; Init clones it and activates each clone.
        NGUITools.SetActive(mItemControl.gameObject, false);

        Init();
    }

    /// <summary>
    /// Rebuilds from scratch: old rows are destroyed, then one row is added per item whose ID has
    /// an ItemBase entry. Unknown IDs are skipped silently.
    /// </summary>
    void Init()
    {
        Package datas = Singleton<PlayerDataManager>.Instance.Package;
        foreach (Transform child in mItemGrid.GetChildList())
        {
            NGUITools.Destroy(child.gameObject);
        }
        foreach (Item data in datas.List)
        {
            ItemBase itembase = Singleton<ItemBaseManager>.Instance.GetItem(data.ID);
            if (itembase == null)
            {
                continue;
            }
            
            GameObject itemGameObject = NGUITools.AddChild(mItemGrid.gameObject, mItemControl.gameObject);
            NGUITools.SetActive(itemGameObject, true);

            Transform transformButtonUse = itemGameObject.transform.Find("ButtonUse");
            // Rows for types 4, 5 and 6 move to the front of the grid and show the use button;
            // every other row hides it.
            if (itembase.Type == 4 || itembase.Type == 5 || itembase.Type == 6)
            {
                itemGameObject.transform.SetAsFirstSibling();
                NGUITools.SetActive(transformButtonUse.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(transformButtonUse.gameObject, false);
            }

            ItemControl itemControl = itemGameObject.GetComponent<ItemControl>();
            itemControl.SetItem(itembase, data.Num);
        }
        mItemGrid.Reposition();
    }

    void OnClickButtonUse(GameObject sender)
    {
        // The use button is a direct child of the row, so its parent carries the row's
        // ItemControl.
        ItemControl itemControl = sender.transform.parent.GetComponent<ItemControl>();
        if (itemControl == null)
        {
            return;
        }

        // A false result shows an error box and leaves the grid unchanged.
        if (Singleton<PlayerDataManager>.Instance.RequestUseItem(itemControl.ID))
        {
            Init();
        }
        else
        {
            Window<MessageWnd>.Open().SetMessage("异常", "数据异常", EMessageStyle.OK);
        }
    }
}
