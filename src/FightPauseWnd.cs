/*
 * This is the pause window. Awake freezes the game with timeScale 0 and calls a method on the
 * current Android activity. Close and quit both restore timeScale to 1, and quit also loads the
 * main scene.
 */
using UnityEngine;

public class FightPauseWnd : BaseWindow
{
    public override void OnClickClose(GameObject sender)
    {
        Time.timeScale = 1.0f;

        Window<FightPauseWnd>.Close();
    }

    private void Awake()
    {
        Time.timeScale = 0.0f;

        AndroidJavaObject _objActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        _objActivity.Call("fpm");
    }

    private void OnClickButtonQuit(GameObject sender)
    {
        Time.timeScale = 1.0f;
        LoadingHelper.LoadScene((int)EFixedSceneID.MAIN);
    }
}
