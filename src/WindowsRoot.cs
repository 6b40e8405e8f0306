using UnityEngine;

public class WindowsRoot : MonoBehaviour
{
    public static GameObject UI;
    public static GameObject HUD;
    public static WindowsRoot Instance { get; private set; }

    void Awake()
    {
        UI = GameObject.Find("UI");
        HUD = GameObject.Find("HUD");

        DontDestroyOnLoad(this);
    }
}
