/*
 * Settings window whose two toggles mirror the Mute and Save integers in PlayerPrefs, where 1
 * reads as on. Awake loads them, and the click handlers pass the new toggle state to GameLevel as
 * 1 or 0.
 */
using UnityEngine;

public class SetupWnd : BaseWindow
{
    UIToggle mToggleMute;
    UIToggle mToggleSave;

   
    public SetupWnd()
    {
    }

    public override void OnClickClose(GameObject sender)
    {
        Window<SetupWnd>.Close();
    }
    
    void Awake()
    {
        this.mToggleMute = this.transform.GetComponent<UIToggle>("ToggleMute");
        this.mToggleSave = this.transform.GetComponent<UIToggle>("ToggleSave");
        this.mToggleMute.value = PlayerPrefs.GetInt("Mute") == 1;
        this.mToggleSave.value = PlayerPrefs.GetInt("Save") == 1;
    }

    void OnClickToggleMute(GameObject sender)
    {
        // With no GameLevel instance the toggle still flips on screen, but nothing is applied.
        if (null == GameLevel.Instance)
        {
            return;
        }
        
        GameLevel.Instance.SetMute(mToggleMute.value ? 1 : 0);
    }

    void OnClickToggleSave(GameObject sender)
    {
        if (null == GameLevel.Instance)
        {
            return;
        }

        GameLevel.Instance.SetSave(mToggleSave.value ? 1 : 0);
    }
    
    void OnClickButtonLanguage(GameObject sender)
    {
        // The settings window is hidden rather than closed, so the callback given to LanguageWnd
        // can bring it back through HandleReopen.
        Window<SetupWnd>.Hide();
        Window<LanguageWnd>.Open(() => { HandleReopen(); });
    }
}
