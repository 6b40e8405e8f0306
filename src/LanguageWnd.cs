/*
 * Lets the player pick a display language from six toggles. Awake checks the toggle matching the
 * language saved under the Language preference key, and each click handler passes its language to
 * MainScript.SetLanguage.
 */
using UnityEngine;
using System;

public class LanguageWnd : BaseWindow
{
    UIToggle mToggleChineseSimplified;
    UIToggle mToggleChineseTraditional;
    UIToggle mToggleEnglish;
    UIToggle mToggleJapanese;
    UIToggle mToggleKorean;
    UIToggle mToggleSpanish;

    public override void OnClickClose(GameObject sender)
    {
        Window<LanguageWnd>.Close();
    }

    void Awake()
    {
        mToggleChineseSimplified = transform.GetComponent<UIToggle>("Scroll View/ItemGrid/ToggleChineseSimplified");
        mToggleChineseTraditional = transform.GetComponent<UIToggle>("Scroll View/ItemGrid/ToggleChineseTraditional");
        mToggleEnglish = transform.GetComponent<UIToggle>("Scroll View/ItemGrid/ToggleEnglish");
        mToggleJapanese = transform.GetComponent<UIToggle>("Scroll View/ItemGrid/ToggleJapanese");
        mToggleKorean = transform.GetComponent<UIToggle>("Scroll View/ItemGrid/ToggleKorean");
        mToggleSpanish = transform.GetComponent<UIToggle>("Scroll View/ItemGrid/ToggleSpanish");

        // The stored string must be a SystemLanguage member name, or Enum.Parse throws and Awake
        // stops before any toggle is set.
        SystemLanguage lang = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), PlayerPrefs.GetString("Language"));
        // A saved language outside these six leaves every toggle as the prefab set it.
        switch (lang)
        {
            case SystemLanguage.ChineseSimplified:
                mToggleChineseSimplified.value = true;
                break;
            case SystemLanguage.ChineseTraditional:
                mToggleChineseTraditional.value = true;
                break;
            case SystemLanguage.English:
                mToggleEnglish.value = true;
                break;
            case SystemLanguage.Japanese:
                mToggleJapanese.value = true;
                break;
            case SystemLanguage.Korean:
                mToggleKorean.value = true;
                break;
            case SystemLanguage.Spanish:
                mToggleSpanish.value = true;
                break;
        }
    }

    /// <summary>
    /// Each handler only forwards its language. This window does not itself update its toggles or
    /// the stored preference.
    /// </summary>
    void OnClickChineseSimplified(GameObject sender)
    {
        MainScript.Instance.SetLanguage(SystemLanguage.ChineseSimplified);
    }

    void OnClickToggleChineseTraditional(GameObject sender)
    {
        MainScript.Instance.SetLanguage(SystemLanguage.ChineseTraditional);
    }

    void OnClickToggleEnglish(GameObject sender)
    {
        MainScript.Instance.SetLanguage(SystemLanguage.English);
    }

    void OnClickToggleJapanese(GameObject sender)
    {
        MainScript.Instance.SetLanguage(SystemLanguage.Japanese);
    }

    void OnClickToggleKorean(GameObject sender)
    {
        MainScript.Instance.SetLanguage(SystemLanguage.Korean);
    }

    void OnClickToggleSpanish(GameObject sender)
    {
        MainScript.Instance.SetLanguage(SystemLanguage.Spanish);
    }
}
