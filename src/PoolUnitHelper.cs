/*
 * Spawns and recycles vehicle instances by unit ID through its own PrefabPool, using the prefab
 * path from the UnitBase row. Spawns are placed at the origin with no rotation, and an unknown ID
 * logs an error and returns null.
 */
using UnityEngine;
using Client.Table;

/// <summary>
/// 单位(车辆)对象池，按UnitBase.Prefab缓存
/// </summary>
public static class PoolUnitHelper
{
    private static PrefabPool mPool = new PrefabPool("PoolUnitHelper");

    public static Transform SpawnUnit(int id)
    {
        UnitBase unitBase = Singleton<UnitBaseManager>.Instance.GetItem(id);
        if (unitBase == null)
        {
            Debug.LogErrorFormat("SpawnUnit: 找不到表格数据UnitBase[{0}]", id);
            return null;
        }
        return mPool.Spawn(unitBase.Prefab, Vector3.zero, Quaternion.identity);
    }

    /// <summary>玩家的车出生在原点(0,0地块的中心)</summary>
    public static Transform SpawnLocalPlayer(int roleId)
    {
        return SpawnUnit(roleId);
    }

    public static void DespawnUnit(Transform trans)
    {
        mPool.Despawn(trans);
    }

    public static void DespawnUnit(Transform trans, float delay)
    {
        mPool.Despawn(trans, delay);
    }

    public static void Clear()
    {
        mPool.Clear();
    }
}
