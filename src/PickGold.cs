/*
 * Gold pickup: for the local player it adds the first Setting row's PickGold to the level,
 * multiplied by the unit's GoldMultipy when that is above zero, counts a scene gold and despawns
 * itself.
 */
using UnityEngine;
using Client.Table;

/// <summary>
/// 场景金币(Money)：本地玩家碰到加金币，双倍金币Buff期间乘上GoldMultipy
/// </summary>
public class PickGold : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        if (!collider.CompareTag("Player"))
            return;
        UnitInfo unitInfo = collider.GetComponentInParent<UnitInfo>();
        if (unitInfo == null || unitInfo.UnitType != EUnitType.LOCAL_PLAYER)
            return;

        if (GameLevel.Instance != null)
        {
            int gold = Singleton<SettingManager>.Instance.GetAllItem()[0].PickGold;
            // PickGold 10 with GoldMultipy 2 gives 20, while a multiplier of 0 leaves 10.
            if (unitInfo.Unit.GoldMultipy > 0)
                gold *= unitInfo.Unit.GoldMultipy;

            GameLevel.Instance.AddGold(gold);
            GameLevel.Instance.AddSceneGold();
        }

        // Despawns even when no level is running, in which case no gold is counted.
        PoolPrefabHelper.DespawnPrefab(transform);
    }
}
