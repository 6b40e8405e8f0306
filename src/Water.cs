/*
 * Water trigger that splashes for any Player-tagged collider. It reports AddWaterCar when a police
 * unit enters within 60 of the local player.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        if(!collider.CompareTag("Player"))
            return;

        // The splash plays before the unit checks, so every Player-tagged entry gets one.
        PoolPrefabHelper.DespawnPrefab(
            PoolPrefabHelper.SpawnPrefab("Fx_Water", collider.transform.position),
            5f);


        UnitInfo unitInfo = collider.GetComponentInParent<UnitInfo>();
        if (unitInfo == null)
            return;
        if (unitInfo.UnitType != EUnitType.POLICE)
            return;

        LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;

        if (player != null && BaseLevel.Instance != null 
            && Vector3.Distance(player.Transform.position, collider.transform.position) < 60f)
            BaseLevel.Instance.AddWaterCar();
    }
}
