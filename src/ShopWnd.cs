/*
 * Shop window with three tabs: limited item purchases priced in gems, gold bought with gems, and a
 * single gem offer. The current tab is kept in mType. Bind, the toggle handlers and successful
 * purchases all go through InitType, which checks the matching toggle and rebuilds the content.
 * Each rebuild first destroys the children of both grids, then clones a template found in Awake
 * and attaches the table row as user data, so the button handlers can read it back from the
 * clicked button's parent. A gem purchase is handed to the Android activity and finished in
 * BindBuyDone.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Table;

public class ShopWnd : BaseWindow
{
    /// <summary>
    /// Selects which Init method InitType runs; Update acts only while it is GEM.
    /// </summary>
    EShopWnd mType;

    UIGrid mItemGrid;
    Transform mItemControlGold;
    Transform mItemControlGem;

    UIGrid mItemGridShop;
    Transform mItemControlShop;

    UIToggle mToggleItem;
    UIToggle mToggleGold;
    UIToggle mToggleGem;

    Transform mScrollView;

    /// <summary>
    /// Pay row of the last gem button pressed; it stays null until OnClickButtonGem runs, and
    /// BindBuyDone sends its ID.
    /// </summary>
    Pay mUserPay = null;

    public override bool ResourcesWnd
    {
        get
        {
            return true;
        }
    }

    public ShopWnd()
    {

    }

    public void BindBuyDone()
    {
        Window<EmptyForLoadingWnd>.Close();
        // A null mUserPay, meaning no gem button has been pressed, and a refused RequestBuyGem
        // both show the failure message and leave the tab as it is.
        if (null == mUserPay || !Singleton<PlayerDataManager>.Instance.RequestBuyGem(mUserPay.ID))
        {
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), "领取失败", EMessageStyle.OK);
            return;
        }
        
        Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), "领取成功", EMessageStyle.OK);
        
        // On success the current tab is rebuilt so that it reflects the new player data.
        InitType();
    }

    public override void OpenBuyGoldWnd(GameObject sender)
    {
        // Passes this window's own gameObject, which the toggle handler does not read.
        OnToggleGold(gameObject);
    }

    public override void OpenRechargeWnd(GameObject sender)
    {
        OnToggleGem(gameObject);
    }

    public override void OnClickClose(GameObject sender)
    {
        Window<ShopWnd>.Close();
    }

    void Awake()
    {
        this.mItemGrid = this.transform.GetComponent<UIGrid>("Scroll View/ItemGrid");
        this.mItemControlGold = this.transform.Find("Scroll View/ItemGrid/ItemControlGold");
        this.mItemControlGem = this.transform.Find("Scroll View/ItemGrid/ItemControlGem");

        this.mItemGridShop = this.transform.GetComponent<UIGrid>("Scroll View/ItemGridShop");
        this.mItemControlShop = this.transform.Find("Scroll View/ItemGridShop/ItemControlShop");

        this.mToggleItem = this.transform.GetComponent<UIToggle>("ToggleItem");
        this.mToggleGold = this.transform.GetComponent<UIToggle>("ToggleGold");
        this.mToggleGem = this.transform.GetComponent<UIToggle>("ToggleGem");

        this.mScrollView = this.transform.Find("Scroll View");

        // The three templates stay inactive; rebuilds clone them and activate only the clones.
        NGUITools.SetActive(this.mItemControlGold.gameObject, false);
        NGUITools.SetActive(this.mItemControlGem.gameObject, false);
        NGUITools.SetActive(this.mItemControlShop.gameObject, false);
    }

    public void Bind(EShopWnd type)
    {
        mType = type;
        this.InitType();
    }

    void InitType()
    {
        // Any other EShopWnd value checks no toggle and leaves both grids untouched.
        switch (mType)
        {
            case EShopWnd.ITEM:
                this.mToggleItem.value = true;
                this.InitItem();
                break;
            case EShopWnd.GOLD:
                this.mToggleGold.value = true;
                this.InitGold();
                break;
            case EShopWnd.GEM:
                this.mToggleGem.value = true;
                this.InitGem();
                break;
        }
    }

    void InitItem()
    {
        int i = 0;
        // Both grids are cleared so that a tab never keeps rows left over from another tab.
        foreach (Transform tran in this.mItemGrid.GetChildList())
        {
            NGUITools.Destroy(tran.gameObject);
        }

        foreach (Transform tran in this.mItemGridShop.GetChildList())
        {
            NGUITools.Destroy(tran.gameObject);
        }

        // Without shop data the grids stay empty and no item rows are built.
        ShopData shopData = Singleton<PlayerDataManager>.Instance.RequestShopData();
        if (null == shopData)
        {
            return;
        }

        Shop[] arrAll = Singleton<ShopManager>.Instance.GetAllItem();
        for (i = 0; i < arrAll.Length; i++)
        {
            Shop shopBase = arrAll[i];

            GameObject obj = NGUITools.AddChild(this.mItemGridShop.gameObject, this.mItemControlShop.gameObject);
            NGUITools.SetActive(obj, true);
            // The Shop row stored here is what OnClickButtonShop reads back through the buy
            // button's parent.
            obj.SetUserData(shopBase);

            ItemControl itemCtrl = obj.GetComponent<ItemControl>();
            itemCtrl.SetItem(shopBase.ItemID);

            // The bought count comes from matching ShopItemData.Index to Shop.ID, and a missing
            // entry counts as 0 bought.
            ShopItemData shopItemData = shopData.List.Find(x => x.Index == shopBase.ID);
            int count = null != shopItemData ? shopItemData.Count : 0;

            UILabel lblBuyCount = obj.transform.GetComponent<UILabel>("LabelBuyCount");
            UILabel lblGem = obj.transform.GetComponent<UILabel>("LabelGem");
            Transform btnBuy = obj.transform.Find("ButtonBuy");
            Transform done = obj.transform.Find("LabelDone");
            lblBuyCount.text = string.Format(Localization.Get("限购: {0}/{1}"), count, shopBase.Num);
            lblGem.text = shopBase.Gem.ToString();

            // Example: with Num 3, counts 0 to 2 show ButtonBuy, while a count of 3 or more hides
            // it and shows LabelDone.
            if (count >= shopBase.Num)
            {
                NGUITools.SetActive(btnBuy.gameObject, false);
                NGUITools.SetActive(done.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(btnBuy.gameObject, true);
                NGUITools.SetActive(done.gameObject, false);
            }
        }

        this.mItemGridShop.Reposition();
    }

    void InitGold()
    {
        foreach (Transform tran in this.mItemGrid.GetChildList())
        {
            NGUITools.Destroy(tran.gameObject);
        }

        foreach (Transform tran in this.mItemGridShop.GetChildList())
        {
            NGUITools.Destroy(tran.gameObject);
        }

        GoldBuy[] arrAll = Singleton<GoldBuyManager>.Instance.GetAllItem();
        for (int i = 0; i < arrAll.Length; i++)
        {
            GoldBuy goldBuy = arrAll[i];

            // One row per GoldBuy table entry, showing the gold amount, the gem cost and the icon,
            // with the row stored for OnClickButtonGold.
            GameObject obj = NGUITools.AddChild(this.mItemGrid.gameObject, this.mItemControlGold.gameObject);
            NGUITools.SetActive(obj, true);
            obj.SetUserData(goldBuy);

            UILabel lblName = obj.transform.GetComponent<UILabel>("LabelName");
            UILabel lblNum = obj.transform.GetComponent<UILabel>("LabelNum");
            UISprite spriteIcon = obj.transform.GetComponent<UISprite>("SpriteIcon");

            lblName.text = string.Format("{0} {1}", goldBuy.Gold, Localization.Get("金币"));
            lblNum.text = string.Format("{0} {1}", goldBuy.Cost, Localization.Get("钻石"));
            spriteIcon.spriteName = goldBuy.Icon;
            spriteIcon.MakePixelPerfect();
        }

        this.mItemGrid.Reposition();
    }

    void InitGem()
    {
        foreach (Transform tran in this.mItemGrid.GetChildList())
        {
            NGUITools.Destroy(tran.gameObject);
        }

        foreach (Transform tran in this.mItemGridShop.GetChildList())
        {
            NGUITools.Destroy(tran.gameObject);
        }

        Pay[] arrAll = Singleton<PayManager>.Instance.GetAllItem();
        // Only the first Pay entry is shown; the other entries of the table get no row.
        Pay pay = arrAll[0];

        GameObject obj = NGUITools.AddChild(this.mItemGrid.gameObject, this.mItemControlGem.gameObject);
        NGUITools.SetActive(obj, true);
        obj.SetUserData(pay);

        UILabel lblName = obj.transform.GetComponent<UILabel>("LabelName");
        UILabel lblNum = obj.transform.GetComponent<UILabel>("LabelNum");
        UISprite spriteIcon = obj.transform.GetComponent<UISprite>("SpriteIcon");
        UILabel lblFirst = obj.transform.GetComponent<UILabel>("LabelFirst");
        UISprite spriteFirst = obj.transform.GetComponent<UISprite>("SpriteFirst");

        lblName.text = string.Format("{0} {1}", pay.Gem, Localization.Get("钻石"));
        // LabelNum is left blank for the gem row, and LabelFirst is shown with the pay.Reward
        // amount while SpriteFirst stays hidden.
        lblNum.text = "";
        spriteIcon.spriteName = pay.Icon;
        spriteIcon.MakePixelPerfect();

        NGUITools.SetActive(lblFirst.gameObject, true);
        NGUITools.SetActive(spriteFirst.gameObject, false);
        lblFirst.text = string.Format("观看视频后获得{0}钻", pay.Reward);

        this.mItemGrid.Reposition();
    }

    void OnToggleItem(GameObject sender)
    {
        // Springs the scroll view to the fixed offset (0, -10, 0) at strength 8 before rebuilding,
        // so the scroll position from the previous tab is not kept.
        SpringPanel.Begin(this.mScrollView.gameObject, new Vector3(0, -10, 0), 8);
        
        this.mType = EShopWnd.ITEM;
        this.InitType();
    }

    void OnToggleGold(GameObject sender)
    {
        SpringPanel.Begin(this.mScrollView.gameObject, new Vector3(0, -10, 0), 8);
        
        this.mType = EShopWnd.GOLD;
        this.InitType();
    }

    void OnToggleGem(GameObject sender)
    {
        SpringPanel.Begin(this.mScrollView.gameObject, new Vector3(0, -10, 0), 8);

        this.mType = EShopWnd.GEM;
        this.InitType();
    }

    void OnClickButtonShop(GameObject sender)
    {
        // The button sits under the row clone, so its parent carries the Shop set in InitItem; a
        // button without Shop data is ignored.
        Shop shopBase = sender.transform.parent.gameObject.GetUserData<Shop>();

        if (null == shopBase)
        {
            return;
        }

        // Any refusal opens an OK/Cancel prompt whose confirm handler springs the scroll view and
        // switches to the GEM tab.
        if (!Singleton<PlayerDataManager>.Instance.RequestBuyShopItem(shopBase.ID, true))
        {
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("钻石不足!是否前往充值?"), EMessageStyle.OK_CANCEL);
            Window<MessageWnd>.Instance.ConfirmHandler = () =>
            {
                SpringPanel.Begin(this.mScrollView.gameObject, new Vector3(0, -10, 0), 8);
                this.Bind(EShopWnd.GEM);
            };
        }
        else
        {
            // On success the tab is rebuilt, so the bought count and the buy button or LabelDone
            // update.
            this.InitType();
        }
    }

    void OnClickButtonGold(GameObject sender)
    {
        GoldBuy goldBuy = sender.transform.parent.gameObject.GetUserData<GoldBuy>();
        
        if (null == goldBuy)
        {
            return;
        }

        // Refusal is handled as for item purchases, but success only shows a message and does not
        // rebuild the tab.
        if (!Singleton<PlayerDataManager>.Instance.RequestBuyGold(goldBuy.ID))
        {
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("钻石不足!是否前往充值?"), EMessageStyle.OK_CANCEL);
            Window<MessageWnd>.Instance.ConfirmHandler = () =>
            {
                SpringPanel.Begin(this.mScrollView.gameObject, new Vector3(0, -10, 0), 8);
                this.Bind(EShopWnd.GEM);
            };

            return;
        }
        
        Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("兑换成功"), EMessageStyle.OK);
    }

    void OnClickButtonGem(GameObject sender)
    {
        // Stored so that BindBuyDone can request the gem purchase for this Pay ID.
        this.mUserPay = sender.transform.parent.gameObject.GetUserData<Pay>();
        // Calls method bzs on the current Unity Android activity with the pay ID and this object's
        // name.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("bzs", mUserPay.ID, gameObject.name);
        // The loading overlay stays open until BindBuyDone closes it.
        Window<EmptyForLoadingWnd>.Open();
    }

    /// <summary>
    /// Same effect as confirming the prompt in the purchase handlers: reset the scroll and rebind
    /// to the GEM tab.
    /// </summary>
    void pw()
    {
        SpringPanel.Begin(this.mScrollView.gameObject, new Vector3(0, -10, 0), 8);
        this.Bind(EShopWnd.GEM);
    }

    /// <summary>
    /// While the GEM tab is shown, scans every frame the labels under the item grid in child order.
    /// </summary>
    void Update()
    {
        if (this.mType != EShopWnd.GEM)
        {
            return;
        }

        UILabel[] arrLabel = this.mItemGrid.gameObject.GetComponentsInChildren<UILabel>();

        for (int i = 0; i < arrLabel.Length; i++)
        {
            // The scan stops at the first label containing either text: one already holding 观看视频
            // ends it unchanged, and one containing 购买 is overwritten with 观看视频, so at most one
            // label changes per frame.
            if (arrLabel[i].text.Contains("观看视频"))
            {
                return;
            }

            if (arrLabel[i].text.Contains("购买"))
            {
                arrLabel[i].text = "观看视频";
                return;
            }
        }
    }
}
