/*
 * Roadside object knocked down by any Player-tagged collider. It hides, plays its effect and comes
 * back after 10 seconds, but scores only for the local player.
 */
using UnityEngine;

public class Tree : MonoBehaviour
{
    public string EffectName;

    private void OnTriggerEnter(Collider collider)
    {
        if (!collider.CompareTag("Player"))
            return;

        gameObject.SetActive(false);

        //特效
        if (!string.IsNullOrEmpty(EffectName))
            PoolPrefabHelper.DespawnPrefab(
                PoolPrefabHelper.SpawnPrefab(EffectName, transform.position),
                3f);

        // The respawn is scheduled before the unit checks, so every Player-tagged hit hides and
        // restores the tree.
        Invoke("DelayActive", 10f);

        UnitInfo unitInfo = collider.GetComponentInParent<UnitInfo>();
        if (unitInfo == null)
            return;
        if (unitInfo.UnitType != EUnitType.LOCAL_PLAYER)
            return;
        if (BaseLevel.Instance != null)
        {
            BaseLevel.Instance.AddTree();
            GameLevel.Instance.AddFraction(5);
        }
        Singleton<SoundManager>.Instance.PlaySound("Tree", 0.9f);
    }

    private void DelayActive()
    {
        gameObject.SetActive(true);
    }
}
