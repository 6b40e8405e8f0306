/*
 * Publishes the scene objects named UI and HUD as statics; Window<T> parents every opened window
 * under UI.
 */
using UnityEngine;

public class WindowsRoot : MonoBehaviour
{
    public static GameObject UI;
    public static GameObject HUD;
    public static WindowsRoot Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        UI = GameObject.Find("UI");
        HUD = GameObject.Find("HUD");

        DontDestroyOnLoad(this);
    }
}
