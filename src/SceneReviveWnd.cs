/*
 * This is the revive prompt, and it pauses the game while it is enabled. The confirm button and
 * BindMovieDone both run ConfirmHandler, and the cancel button runs CancleHandler. Every path then
 * closes the window, and none of them makes a request itself.
 */
using UnityEngine;

public class SceneReviveWnd : BaseWindow
{
    public delegate void OnClickConfirmHandler();

    public delegate void OnClickCancleHandler();

    public OnClickConfirmHandler ConfirmHandler;

    public OnClickCancleHandler CancleHandler;

    private Relive mReliveBase;

    private UIGrid mItemGrid;

    private Transform mButtonConfirm;

    private Transform mButtonMovie;

    public void Bind(Relive reliveBase)
    {
        mReliveBase = reliveBase;
        Init();
    }

    public void BindMovieDone()
    {
        if (ConfirmHandler != null)
        {
            ConfirmHandler();
        }
        Window<SceneReviveWnd>.Close();
    }

    private void Awake()
    {
        mItemGrid = transform.GetComponent<UIGrid>("ItemGrid");

        mButtonConfirm = transform.Find("ItemGrid/ButtonConfirm");

        mButtonMovie = transform.Find("ItemGrid/ButtonMovie");

        NGUITools.SetActive(mButtonConfirm.gameObject, false);
        NGUITools.SetActive(mButtonMovie.gameObject, true);

        mItemGrid.Reposition();
    }

    private void OnEnable()
    {
        // Pausing happens on enable, and only OnDestroy sets timeScale back to 1.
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
        // The title shows Id - 1 over the number of relive entries, e.g. Id 3 with 5 entries gives
        // (2/5). Bind must set mReliveBase before this runs.
        labelTitle.text = string.Format(Localization.Get("任务模式复活({0}/{1})"), mReliveBase.Id - 1, Singleton<ReliveManager>.Instance.GetAllItem().Length);

        var labelContent = transform.GetComponent<UILabel>("LabelContent");
        labelContent.text = Localization.Get("观看视频可免费复活");
    }

    private void OnClickButtonConfirm(GameObject sender)
    {
        if (ConfirmHandler != null)
        {
            ConfirmHandler();
        }

        Window<SceneReviveWnd>.Close();
    }

    private void OnClickButtonCancle(GameObject sender)
    {
        if (CancleHandler != null)
        {
            CancleHandler();
        }

        Window<SceneReviveWnd>.Close();
    }

    private void OnClickButtonMovie(GameObject sender)
    {
        AndroidJavaObject _objActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        // The call to the current Android activity carries this object's name.
        _objActivity.Call("rvm", gameObject.name);
    }
}
