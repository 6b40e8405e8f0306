/*
 * Reverses every UITweener on this object and calls OnFinishedHandler after a fixed half second of
 * scaled time, whatever the tweens' own durations.
 */
using UnityEngine;

public class WindowTween : MonoBehaviour
{
    public delegate void FinishedHandler();
    public FinishedHandler OnFinishedHandler;

    private UITweener[] mUITweeners;     

    void Awake()
    {
        mUITweeners = transform.GetComponents<UITweener>();
    }

    public void PlayReverse()
    {
        foreach (UITweener tween in mUITweeners)
            tween.PlayReverse();

        Invoke("OnFinished", 0.5f);
    }

    void OnFinished()
    {
        if (OnFinishedHandler != null)
            OnFinishedHandler();
    }
}
