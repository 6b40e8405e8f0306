/*
 * Offers a choice between watching an ad for double gold and skipping it. Both BindMovieDone and
 * the cancel button call ConfirmHandler, set GameLevel.DoubleGold (true and false respectively)
 * and close the window; the handler runs before the flag is assigned.
 */
using UnityEngine;

public class QuestDoubleWnd : BaseWindow
{
    public delegate void OnClickConfirmHandler();

    public OnClickConfirmHandler ConfirmHandler;

    public delegate void OnClickCancleHandler();

    public OnClickCancleHandler CancleHandler;

    public void BindMovieDone()
    {
        if (ConfirmHandler != null)
        {
            ConfirmHandler();
        }

        GameLevel.DoubleGold = true;

        Window<QuestDoubleWnd>.Close();
    }

    void Awake()
    {

    }

    void OnClickButtonMovie(GameObject sender)
    {
        // Only requests the ad; the double-gold flag is set in BindMovieDone, not here.
        XiaoMiGameSDK.showAds(10, -1);
    }

    void OnClickButtonCancle(GameObject sender)
    {
        if (ConfirmHandler != null)
        {
            ConfirmHandler();
        }

        GameLevel.DoubleGold = false;

        Window<QuestDoubleWnd>.Close();
    }
}
