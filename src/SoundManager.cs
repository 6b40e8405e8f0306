/*
 * Plays a Resources audio clip once at the main camera's position, or at the origin when there is
 * no camera; a missing clip logs an error and plays nothing.
 */
using UnityEngine;

/// <summary>
/// 音效: 按名字从 Resources 播放
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public void PlaySound(string name, float volume)
    {
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (clip == null)
        {
            Debug.LogErrorFormat("SoundManager: 找不到声音[{0}]", name);
            return;
        }

        AudioSource.PlayClipAtPoint(clip, Camera.main != null ? Camera.main.transform.position : Vector3.zero, volume);
    }
}
