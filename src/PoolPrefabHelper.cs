/*
 * Pools instances of Resources prefabs by path. PoolPrefabHelper wraps one shared PrefabPool.
 * Spawn reuses a hidden instance for the path or creates a new one, and Despawn hides an instance
 * and pushes it back onto its path's free list. A per-instance spawn serial lets a delayed despawn
 * skip an instance that was despawned and respawned before the delay ran out; the delay runs as a
 * coroutine on a PoolRunner object created when first needed. Clear forgets all bookkeeping and is
 * meant to be called before a scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 特效、拾取物、地块等预置物的对象池，名字就是Resources下的路径
/// </summary>
public static class PoolPrefabHelper
{
    private static PrefabPool mPool = new PrefabPool("PoolPrefabHelper");

    public static Transform SpawnPrefab(string name, Vector3 pos)
    {
        return mPool.Spawn(name, pos, Quaternion.identity);
    }

    public static Transform SpawnPrefab(string name, Vector3 pos, Quaternion rot)
    {
        return mPool.Spawn(name, pos, rot);
    }

    public static void DespawnPrefab(Transform trans)
    {
        mPool.Despawn(trans);
    }

    public static void DespawnPrefab(Transform trans, float delay)
    {
        mPool.Despawn(trans, delay);
    }

    /// <summary>切场景前调用：池里的对象随场景销毁，这里只是忘掉它们</summary>
    public static void Clear()
    {
        mPool.Clear();
    }
}

/// <summary>
/// 按名字缓存回收实例的池：回收的对象隐藏起来下次再用，出生/回收时发OnSpawned/OnDespawned
/// </summary>
public class PrefabPool
{
    private string mName;
    private Dictionary<string, List<Transform>> mFree = new Dictionary<string, List<Transform>>();
    private Dictionary<Transform, string> mPath = new Dictionary<Transform, string>();
    // 每次出生加一，延迟回收只回收同一次出生的对象
    private Dictionary<Transform, int> mSerial = new Dictionary<Transform, int>();
    private PoolRunner mRunner;

    public PrefabPool(string name)
    {
        mName = name;
    }

    public Transform Spawn(string path, Vector3 pos, Quaternion rot)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogErrorFormat("{0}: 名字为空", mName);
            return null;
        }

        Transform trans = null;
        List<Transform> free;
        // Free lists are used last in, first out, and destroyed entries are thrown away until a
        // live one is found.
        if (mFree.TryGetValue(path, out free))
        {
            // 随场景销毁的实例是null，跳过
            while (trans == null && free.Count > 0)
            {
                trans = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
        }

        if (trans == null)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogErrorFormat("{0}: 找不到预置物[{1}]", mName, path);
                return null;
            }
            GameObject go = Object.Instantiate(prefab, pos, rot) as GameObject;
            // Naming the instance after the prefab drops the (Clone) suffix.
            go.name = prefab.name;
            trans = go.transform;
            mPath[trans] = path;
        }
        else
        {
            trans.position = pos;
            trans.rotation = rot;
        }

        int serial;
        // A missing entry reads as 0, so the first spawn sets the serial to 1.
        mSerial.TryGetValue(trans, out serial);
        mSerial[trans] = serial + 1;

        trans.gameObject.SetActive(true);
        trans.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
        return trans;
    }

    public void Despawn(Transform trans)
    {
        if (trans == null)
            return;

        // 不是池里出生的(比如直接Instantiate的警车)也收进来，按去掉(Clone)的名字
        string path;
        // Instances the pool did not create are filed under their name without (Clone), so only a
        // Spawn with exactly that path will reuse them.
        if (!mPath.TryGetValue(trans, out path))
        {
            path = trans.name.Replace("(Clone)", "");
            mPath[trans] = path;
        }

        List<Transform> free;
        if (!mFree.TryGetValue(path, out free))
        {
            free = new List<Transform>();
            mFree[path] = free;
        }
        // A second despawn of the same instance stops here, so OnDespawned is sent once and the
        // list holds no duplicates.
        if (free.Contains(trans))
            return;

        trans.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
        trans.gameObject.SetActive(false);
        free.Add(trans);
    }

    public void Despawn(Transform trans, float delay)
    {
        if (trans == null)
            return;

        // Created on the first delayed despawn; the object lives in the scene, which is why Clear
        // only drops the reference.
        if (mRunner == null)
            mRunner = new GameObject(mName).AddComponent<PoolRunner>();

        int serial;
        mSerial.TryGetValue(trans, out serial);
        // Example: an instance is spawned with serial 1 and despawned with a 2-second delay, then
        // despawned and respawned after one second. Its serial is now 2, so the pending coroutine
        // does nothing.
        mRunner.StartCoroutine(DelayDespawn(trans, serial, delay));
    }

    private IEnumerator DelayDespawn(Transform trans, int serial, float delay)
    {
        yield return new WaitForSeconds(delay);

        int current;
        mSerial.TryGetValue(trans, out current);
        if (trans != null && current == serial)
            Despawn(trans);
    }

    public void Clear()
    {
        mFree.Clear();
        mPath.Clear();
        mSerial.Clear();
        mRunner = null;
    }
}

/// <summary>池的延迟回收协程挂在这个场景对象上</summary>
public class PoolRunner : MonoBehaviour
{
}
