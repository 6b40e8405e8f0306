/*
 * Keeps every HUD box it has created and hands out one whose Target is null. Only when none is
 * free does it load the UnitNameBox prefab and clone it under WindowsRoot.HUD. Recycle clears a
 * box's Target and hides it, so the next Spawn can reuse it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HUD框的池：挂在WindowsRoot.HUD下，没有目标(回收了或目标已销毁)的框拿来复用
/// </summary>
public class UnitNameBoxPoolManager : Singleton<UnitNameBoxPoolManager>
{
    private List<UnitNameBox> mBoxes = new List<UnitNameBox>();

    public UnitNameBox Spawn(Transform target)
    {
        // 随HUD销毁的框是null，去掉
        mBoxes.RemoveAll(x => x == null);

        UnitNameBox box = mBoxes.Find(x => x.Target == null);
        if (box == null)
        {
            GameObject prefab = Resources.Load<GameObject>("UnitNameBox");
            if (prefab == null || WindowsRoot.HUD == null)
            {
                Debug.LogError("UnitNameBoxPoolManager: 找不到预置物UnitNameBox或HUD");
                // Callers get null here and no box is created.
                return null;
            }
            box = NGUITools.AddChild(WindowsRoot.HUD, prefab).GetComponent<UnitNameBox>();
            mBoxes.Add(box);
        }

        box.Bind(target);
        NGUITools.SetActive(box.gameObject, true);
        return box;
    }

    public void Recycle(UnitNameBox box)
    {
        if (box == null)
            return;

        box.Target = null;
        NGUITools.SetActive(box.gameObject, false);
    }
}
