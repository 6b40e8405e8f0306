/*
 * Scene pickup: when a collider tagged Player belonging to the local player enters its trigger, it
 * adds the BuffID buff to that unit, counts a scene item for the level and despawns itself.
 */
using UnityEngine;

/// <summary>
/// 场景Buff(Shield、Xiuli、Money02、Boom)：本地玩家碰到加上BuffID这个Buff
/// </summary>
public class PickBuff : MonoBehaviour
{
    public int BuffID;

    private void OnTriggerEnter(Collider collider)
    {
        if (!collider.CompareTag("Player"))
            return;
        // Searches upward from the collider, so a child collider of the car still finds the unit.
        UnitInfo unitInfo = collider.GetComponentInParent<UnitInfo>();
        if (unitInfo == null || unitInfo.UnitType != EUnitType.LOCAL_PLAYER)
            return;

        unitInfo.Unit.AddBuff(BuffID);

        if (GameLevel.Instance != null)
            GameLevel.Instance.AddSceneItem();

        PoolPrefabHelper.DespawnPrefab(transform);
    }
}
