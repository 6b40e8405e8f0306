/*
 * Startup object kept across scene loads: Awake publishes Instance and marks it DontDestroyOnLoad.
 * Start initialises the SDK, restores or picks the language, loads player data and then loads the
 * main scene through LoadingHelper.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

/// <summary>
/// 启动脚本(Startup 场景 Main Script, 跨场景保留)
/// </summary>
public class MainScript : MonoBehaviour
{
    public static MainScript Instance { get; private set; }

    public bool HidePoliceCar;
    public bool ShowCarInfo;
    public AudioMixer AudioMixers;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        TBGameSDK.init();

        // 首次运行用系统语言
        string language = PlayerPrefs.GetString("Language");
        // The saved name is parsed back to SystemLanguage; on first run the system language is
        // used, and SetLanguage saves it so later runs read it back.
        SetLanguage(string.IsNullOrEmpty(language) ? Application.systemLanguage : (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language));

        // Player data is loaded before the first scene switch.
        Singleton<PlayerDataManager>.Instance.Load();
        LoadingHelper.LoadScene((int)EFixedSceneID.MAIN);
    }

    public void SetLanguage(SystemLanguage lang)
    {
        PlayerPrefs.SetString("Language", lang.ToString());
        PlayerPrefs.Save();
        Localization.language = lang.ToString();
    }
}
