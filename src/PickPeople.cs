/*
 * Passenger pickup ring: for the local player it picks a random passenger style when the level has
 * no passenger on board, tells the level a passenger was picked up, despawns itself and removes
 * the other pickup points of the current world tile.
 */
using UnityEngine;

/// <summary>
/// 上车圈(Quan_ShangChe)：本地玩家碰到接上乘客，乘客样式是下车特效里People的第PeopleNum个子节点
/// </summary>
public class PickPeople : MonoBehaviour
{
    /// <summary>乘客样式的个数(Quan_XiaChe_Fx里People的子节点数)</summary>
    public int PeopleCount = 3;

    private void OnTriggerEnter(Collider collider)
    {
        if (!collider.CompareTag("Player"))
            return;
        UnitInfo unitInfo = collider.GetComponentInParent<UnitInfo>();
        if (unitInfo == null || unitInfo.UnitType != EUnitType.LOCAL_PLAYER)
            return;

        if (GameLevel.Instance != null)
        {
            if (!GameLevel.Instance.People)
                GameLevel.Instance.PeopleNum = Random.Range(0, PeopleCount);
            GameLevel.Instance.AddPeople();
        }

        PoolPrefabHelper.DespawnPrefab(transform);

        // 这块地上其它的上车圈一起收掉，送到后GameLevel.ToPeople用BindAddPoint重新摆
        if (ProceduralWorld.Instance != null && ProceduralWorld.Instance.CurrentTilesInfo != null)
            ProceduralWorld.Instance.CurrentTilesInfo.RemovePoint();
    }
}
