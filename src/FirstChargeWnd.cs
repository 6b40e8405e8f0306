/*
 * Shows the first-charge reward panel. Init reads the player's FirstCharge value to choose which
 * of the buy, receive and movie buttons and the done label are visible. It then rebuilds the
 * reward grid from the first Firstcharge row's reward. The buy and movie buttons call the current
 * Android activity with this GameObject's name. A successful receive request re-runs Init. Update
 * rewrites matching child label texts every frame.
 */
using UnityEngine;
using Client.Table;

public class FirstChargeWnd : BaseWindow
{
    private UIGrid mItemGrid;
    private Transform mItemBox;
    private Transform mButtonBuy;
    private Transform mButtonReceive;
    private Transform mButtonMovie;
    private Transform mLabelDone;

    public override bool ResourcesWnd
    {
        get
        {
            return true;
        }
    }

    // 看完视频
    public void BindMovieDone()
    {
        // When the request returns false, button visibility is left as it was; on success only the
        // receive button remains.
        if (!Singleton<PlayerDataManager>.Instance.RequestFirstChargeMovie())
            return;
        NGUITools.SetActive(this.mButtonBuy.gameObject, false);
        NGUITools.SetActive(this.mButtonReceive.gameObject, true);
        NGUITools.SetActive(this.mButtonMovie.gameObject, false);
    }

    public override void OnClickClose(GameObject sender)
    {
        Window<FirstChargeWnd>.Close();
    }

    public override void HandleReopen()
    {
        base.HandleReopen();
        this.Init();
    }

    private void Awake()
    {
        this.mItemGrid = this.transform.GetComponent<UIGrid>("ItemGrid");
        this.mItemBox = this.transform.Find("ItemGrid/ItemControl");
        this.mButtonBuy = this.transform.Find("ButtonBuy");
        this.mButtonReceive = this.transform.Find("ButtonReceive");
        this.mButtonMovie = this.transform.Find("ButtonMovie");
        this.mLabelDone = this.transform.Find("LabelDone");
        NGUITools.SetActive(this.mItemBox.gameObject, false);
        // Init runs here after the template is hidden, and again on HandleReopen and after a
        // successful receive.
        this.Init();
    }

    public void Init()
    {
        int firstCharge = Singleton<PlayerDataManager>.Instance.Data.FirstCharge;
        switch (firstCharge)
        {
            case 0:
            // ads is fixed to true, so state 0 always shows the movie button and hides the buy
            // button.
            bool ads = true;
            NGUITools.SetActive(this.mButtonBuy.gameObject, !ads);
            NGUITools.SetActive(this.mButtonReceive.gameObject, false);
            NGUITools.SetActive(this.mButtonMovie.gameObject, ads);
            NGUITools.SetActive(this.mLabelDone.gameObject, false);
            break;
            case 1:
            NGUITools.SetActive(this.mButtonBuy.gameObject, false);
            NGUITools.SetActive(this.mButtonReceive.gameObject, true);
            NGUITools.SetActive(this.mButtonMovie.gameObject, false);
            NGUITools.SetActive(this.mLabelDone.gameObject, false);
            break;
            // State 2 shows the movie button again. Values other than 0, 1 and 2 leave visibility
            // unchanged.
            case 2:
            NGUITools.SetActive(this.mButtonBuy.gameObject, false);
            NGUITools.SetActive(this.mButtonReceive.gameObject, false);
            NGUITools.SetActive(this.mButtonMovie.gameObject, true);
            NGUITools.SetActive(this.mLabelDone.gameObject, false);
            break;
        }
        
        foreach (Transform child in this.mItemGrid.GetChildList())
            NGUITools.Destroy(child.gameObject);
        
        // Assumes the Firstcharge table has at least one row; its Reward ID selects the RewardBase
        // shown.
        UIHelper.AddRewardItems(Singleton<RewardBaseManager>.Instance.GetItem(Singleton<FirstchargeManager>.Instance.GetAllItem()[0].Reward), this.mItemGrid, this.mItemBox, false);
    }

    private void OnClickButtonBuy(GameObject sender)
    {
        // Passes this GameObject's name as the only argument; the call works only on Android,
        // where the UnityPlayer class exists.
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("bsc", this.gameObject.name);
    }

    private void OnClickButtonReceive(GameObject sender)
    {
        // A false result shows an error and keeps the current buttons.
        if (Singleton<PlayerDataManager>.Instance.RequestFirstCharge())
            this.Init();
        else
            Window<MessageWnd>.Open().SetMessage("异常", "数据异常", EMessageStyle.OK);
    }

    private void OnClickButtonMovie(GameObject sender)
    {
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("fcm", this.gameObject.name);
    }

    /// <summary>
    /// Scans the active child labels named "Label" each frame and overwrites any whose text
    /// contains either search substring. Neither replacement text contains either substring, so a
    /// label is rewritten once unless something sets its text back.
    /// </summary>
    private void Update()
    {
        foreach (UILabel uiLabel in this.GetComponentsInChildren<UILabel>())
        {
            if (uiLabel.name == "Label")
            {
                if (uiLabel.text.Contains("0.1元"))
                    uiLabel.text = "观看视频即可获得价值1000钻石的礼包";
                else if (uiLabel.text.Contains("首充礼包"))
                    uiLabel.text = "每日礼包";
            }
        }
    }
}
