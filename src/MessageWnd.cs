/*
 * Fills a dialog's title and content labels and shows the confirm button, the cancel button or
 * both; clicking either runs its optional handler and then closes the window through
 * Window<MessageWnd>. Overloads without a style show both buttons, and the params overloads build
 * the content with string.Format.
 */
using UnityEngine;

public class MessageWnd : BaseWindow
{
    public delegate void OnClickConfirmHandler();
    public delegate void OnClickCancleHandler();

    /// <summary>
    /// Both handlers are optional; each is invoked once per click, before the window closes, so
    /// Window&lt;MessageWnd&gt;.Instance is still set inside it.
    /// </summary>
    public OnClickConfirmHandler ConfirmHandler;
    public OnClickCancleHandler CancleHandler;

    public void SetMessage(string content)
    {
        UILabel contentLabel = transform.GetComponent<UILabel>("LabelContent");
        contentLabel.text = content;
        SetWindowStyle(EMessageStyle.OK_CANCEL);
    }

    public void SetMessage(string title, string content)
    {
        UILabel titleLabel = transform.GetComponent<UILabel>("LabelTitle");
        titleLabel.text = title;
        UILabel contentLabel = transform.GetComponent<UILabel>("LabelContent");
        contentLabel.text = content;
        SetWindowStyle(EMessageStyle.OK_CANCEL);
    }

    public void SetMessage(string content, EMessageStyle style)
    {
        UILabel contentLabel = transform.GetComponent<UILabel>("LabelContent");
        contentLabel.text = content;
        SetWindowStyle(style);
    }

    public void SetMessage(string title, string content, EMessageStyle style)
    {
        UILabel titleLabel = transform.GetComponent<UILabel>("LabelTitle");
        titleLabel.text = title;
        UILabel contentLabel = transform.GetComponent<UILabel>("LabelContent");
        contentLabel.text = content;
        SetWindowStyle(style);
    }


    public void SetMessage(string content, EMessageStyle style, params object[] args)
    {
        UILabel contentLabel = transform.GetComponent<UILabel>("LabelContent");
        // Content is a format string here, so literal braces must be doubled; ("{0} left", OK, 3)
        // shows "3 left".
        contentLabel.text = string.Format(content, args);
        SetWindowStyle(style);
    }

    public void SetMessage(string title, string content, EMessageStyle style, params object[] args)
    {
        UILabel titleLabel = transform.GetComponent<UILabel>("LabelTitle");
        titleLabel.text = title;
        UILabel contentLabel = transform.GetComponent<UILabel>("LabelContent");
        contentLabel.text = string.Format(content,args);
        SetWindowStyle(style);
    }



    /// <summary>
    /// Only OK_CANCEL turns a button back on; OK and CANCLE each hide one, so on a freshly opened
    /// window the other keeps the state the prefab gave it.
    /// </summary>
    private void SetWindowStyle(EMessageStyle style)
    {
        UIGrid itemGridUI = transform.GetComponent<UIGrid>("ItemGrid");
        Transform buttonconfirm = transform.Find("ItemGrid/ButtonConfirm");
        Transform buttoncancle = transform.Find("ItemGrid/ButtonCancel");
        switch (style)
        {
            case EMessageStyle.OK_CANCEL:
                NGUITools.SetActive(buttoncancle.gameObject, true);
                NGUITools.SetActive(buttonconfirm.gameObject, true);
                break;
            case EMessageStyle.OK:
                NGUITools.SetActive(buttoncancle.gameObject, false);
                break;
            case EMessageStyle.CANCLE:
                NGUITools.SetActive(buttonconfirm.gameObject, false);
                break;
        }
        // Re-lays out the grid after the visibility changes, for every style.
        itemGridUI.Reposition();
    }

    void OnClickButtonConfirm(GameObject sender)
    {

        if (ConfirmHandler != null)
            ConfirmHandler();
        Window<MessageWnd>.Close();
    }

    void OnClickButtonCancle(GameObject sender)
    {
        if (CancleHandler != null)
            CancleHandler();
        Window<MessageWnd>.Close();
    }
}
