/*
 * The prompt has three buttons: comment and no both call PlayerDataManager.RequestComment, and
 * later calls RequestLaterComment. Every button then closes this window.
 */
using UnityEngine;

public class CommentWnd : BaseWindow
{
    private void OnClickButtonComment(GameObject sender)
    {
        Singleton<PlayerDataManager>.Instance.RequestComment();

        Window<CommentWnd>.Close();
    }

    private void OnClickButtonLater(GameObject sender)
    {
        Singleton<PlayerDataManager>.Instance.RequestLaterComment();

        Window<CommentWnd>.Close();
    }

    private void OnClickButtonNo(GameObject sender)
    {
        Singleton<PlayerDataManager>.Instance.RequestComment();

        Window<CommentWnd>.Close();
    }
}
