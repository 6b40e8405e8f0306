/*
 * Daily sign-in window that builds one reward cell per Sign table row, numbered from day 1, and
 * lets the player claim only the next unclaimed day. Awake finds the grid, the hidden template and
 * the description label, builds the cells through Init, then calls the Android activity method
 * snl. Init stores the claimable row in mSigninBase, and OnClickButtonItem passes its ID to
 * PlayerDataManager.RequestSignin.
 */
using UnityEngine;
using Client.Table;

public class SigninWnd : BaseWindow
{
    UIGrid mItemGrid;
    Transform mItemBox;
    UILabel mLabelDesc;
    /// <summary>
    /// Set by Init only when the next day can be claimed today; otherwise it stays null.
    /// </summary>
    Sign mSigninBase = null;
    
    public override bool ResourcesWnd
    {
        get
        {
            return true;
        }
    }

    public SigninWnd()
    {
    }

    public override void OnClickClose(GameObject sender)
    {
        Window<SigninWnd>.Close();
    }
    
    void Awake()
    {
        this.mItemGrid = this.transform.GetComponent<UIGrid>("Scroll View/ItemGrid");
        this.mItemBox = this.transform.Find("Scroll View/ItemGrid/ItemControl");
        this.mLabelDesc = this.transform.GetComponent<UILabel>("LabelDesc");
        NGUITools.SetActive(this.mItemBox.gameObject, false);
        
        this.Init();

        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("snl");
    }

    void Init()
    {
        foreach(Transform tran in this.mItemGrid.GetChildList())
        {
            NGUITools.Destroy(tran.gameObject);
        }

        this.mLabelDesc.text = string.Format(Localization.Get("已签到 {0} 天"), Singleton<PlayerDataManager>.Instance.Data.SigninCount);

        // Day number for the labels and comparisons; it advances only for rows whose reward
        // exists, so a skipped row takes no day number.
        int i = 1;
        Sign[] all = Singleton<SignManager>.Instance.GetAllItem();
        foreach(Sign signBase in all)
        {
            RewardBase rewardBase = Singleton<RewardBaseManager>.Instance.GetItem(signBase.Reward);
            if (null == rewardBase)
            {
                continue;
            }

            GameObject itemControlGO = NGUITools.AddChild(mItemGrid.gameObject, mItemBox.gameObject);
            NGUITools.SetActive(itemControlGO, true);

            ItemControl itemCtrl = itemControlGO.GetComponent<ItemControl>();

            // One cell can show gold, gems and an item together, since each part is applied
            // independently.
            if (rewardBase.Gold > 0)
            {
                itemCtrl.Gold = rewardBase.Gold;
            }

            if (rewardBase.Gem > 0)
            {
                itemCtrl.Gem = rewardBase.Gem;
            }

            if (null != rewardBase.Items)
            {
                // The first two entries of Items are passed to SetItem.
                itemCtrl.SetItem(rewardBase.Items[0], rewardBase.Items[1]);
            }

            UILabel lblDay = itemControlGO.transform.GetComponent<UILabel>("LabelDay");

            UISprite spriteDone = itemControlGO.transform.GetComponent<UISprite>("SpriteDone");
            UISprite spriteColor = itemControlGO.transform.GetComponent<UISprite>("SpriteColor");
            BoxCollider boxCollider = itemControlGO.transform.GetComponent<BoxCollider>();
            // Example: with SigninCount 3, days 1 to 3 show SpriteDone.
            bool haveSignin = i <= Singleton<PlayerDataManager>.Instance.Data.SigninCount;
            // True when the last sign-in fell on an earlier calendar date than today by local
            // time.
            bool signinToday = !(Singleton<PlayerDataManager>.Instance.LastSigninTime.Date == System.DateTime.Now.Date);
            
            lblDay.text = string.Format(Localization.Get("第{0}天"), i);

            NGUITools.SetActive(spriteDone.gameObject, haveSignin);
            // Only day SigninCount + 1, and only with no sign-in yet today, is tinted yellow and
            // left clickable; every other cell has its collider disabled. Example: SigninCount 3
            // and a last sign-in yesterday make day 4 the active cell.
            if (i == Singleton<PlayerDataManager>.Instance.Data.SigninCount + 1)
            {
                if (signinToday)
                {
                    spriteColor.color = Color.yellow;
                    mSigninBase = signBase;
                }
                else
                {
                    boxCollider.enabled = false;
                }
            }
            else
            {
                boxCollider.enabled = false;
            }

            i++;
        }

        this.mItemGrid.Reposition();
    }

    void OnClickButtonItem(GameObject sender)
    {
        // On success the clicked cell is marked done and disabled in place instead of rebuilding
        // the grid, and the day count is reread from the updated data.
        if (Singleton<PlayerDataManager>.Instance.RequestSignin(mSigninBase.ID))
        {
            NGUITools.SetActive(sender.transform.Find("SpriteDone").gameObject, true);
            sender.GetComponent<Collider>().enabled = false;

            this.mLabelDesc.text = string.Format(Localization.Get("已签到 {0} 天"), Singleton<PlayerDataManager>.Instance.Data.SigninCount);

            return;
        }

        // Any refused sign-in shows the same generic error message.
        Window<MessageWnd>.Open().SetMessage("异常", "数据异常", EMessageStyle.OK);
    }
}
