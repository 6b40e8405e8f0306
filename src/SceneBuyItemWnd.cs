/*
 * This is the purchase prompt shown when an in-fight item runs out. It pauses the game while
 * enabled and offers only the video button. Bind must be called after opening, so that mShopBase
 * is set before either purchase path reads it. The video path hands this object's name to the
 * Android activity. BindMovieDone and the confirm button each make a purchase request, and on
 * success they run ConfirmHandler and close the window.
 */
using UnityEngine;
using Client.Table;

public class SceneBuyItemWnd : BaseWindow
{
    public delegate void OnClickConfirmHandler();

    /// <summary>
    /// The opener sets this handler. FightMainWnd uses it to retry the item press after a purchase.
    /// </summary>
    public OnClickConfirmHandler ConfirmHandler;

    private Shop mShopBase;

    private UIGrid mItemGrid;

    private Transform mButtonConfirm;

    private Transform mButtonMovie;

    public void Bind(Shop shopBase)
    {
        mShopBase = shopBase;
        Init();
    }

    public void BindMovieDone()
    {
        if (Singleton<PlayerDataManager>.Instance.RequestBuyShopItemMovie(mShopBase.ID))
        {
            if (ConfirmHandler != null)
            {
                ConfirmHandler();
            }

            Window<SceneBuyItemWnd>.Close();
        }
    }

    public override void OnClickClose(GameObject sender)
    {
        Window<SceneBuyItemWnd>.Close();
    }

    private void Awake()
    {
        mItemGrid = transform.GetComponent<UIGrid>("ItemGrid");

        mButtonConfirm = transform.Find("ItemGrid/ButtonConfirm");

        mButtonMovie = transform.Find("ItemGrid/ButtonMovie");

        // The confirm button is hidden and the video button shown, then Reposition lays the grid
        // out for that set.
        NGUITools.SetActive(mButtonConfirm.gameObject, false);
        NGUITools.SetActive(mButtonMovie.gameObject, true);

        mItemGrid.Reposition();
    }

    private void OnEnable()
    {
        // The game is paused every time the window is enabled. timeScale goes back to 1 only in
        // OnDestroy, so a window that is merely disabled leaves the game paused.
        Time.timeScale = 0.0f;
    }

    private void OnDestroy()
    {
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        var labelTitle = transform.GetComponent<UILabel>("LabelTitle");
        labelTitle.text = Localization.Get("数量不足");

        var labelContent = transform.GetComponent<UILabel>("LabelContent");
        labelContent.text = Localization.Get("观看视频可免费获得此道具");
    }

    private void OnClickButtonConfirm(GameObject sender)
    {
        if (Singleton<PlayerDataManager>.Instance.RequestBuyShopItem(mShopBase.ID, false))
        {
            if (ConfirmHandler != null)
            {
                ConfirmHandler();
            }

            Window<SceneBuyItemWnd>.Close();
        }
        else
        {
            // If the purchase fails, a message offers the gem shop. Confirming it hides this
            // window and opens ShopWnd on the gem tab with HandleReopen.
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("钻石不足!是否前往充值?"), EMessageStyle.OK_CANCEL);
            Window<MessageWnd>.Instance.ConfirmHandler = () =>
            {
                Window<SceneBuyItemWnd>.Hide();
                Window<ShopWnd>.Open(HandleReopen).Bind(EShopWnd.GEM);
            };
        }
    }

    private void OnClickButtonMovie(GameObject sender)
    {
        AndroidJavaObject _objActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        // This object's name is passed along with the call to the activity method.
        _objActivity.Call("bpm", gameObject.name);
    }
}
