/*
 * A pickup trigger that reacts only to a Player-tagged collider of the local player unit. Without
 * a level or people it just returns itself to the pool; otherwise it shows a message, notifies
 * GameLevel, and plays a pooled three-second effect with sound.
 */
using UnityEngine;

public class ToPeople : MonoBehaviour
{
	void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player") == false)
		{
			return;
		}
		var unitInfo = collider.GetComponentInParent<UnitInfo>();
		if (unitInfo == null)
		{
			return;
		}
		if (unitInfo.UnitType != EUnitType.LOCAL_PLAYER)
		{
			return;
		}
		//如果没有小人了，直接销毁;
		if (GameLevel.Instance == null || GameLevel.Instance.People == false)
		{
			PoolPrefabHelper.DespawnPrefab(transform);
			return;
		}
		if (Window<FightMainWnd>.Exist)
		{
			Window<FightMainWnd>.Instance.BindText(Localization.Get("干的漂亮!老大很欣赏你!"));
		}
		PoolPrefabHelper.DespawnPrefab(transform);
		GameLevel.Instance.ToPeople();
		var obj = PoolPrefabHelper.SpawnPrefab("Quan_XiaChe_Fx", transform.position, transform.rotation);
		PoolPrefabHelper.DespawnPrefab(obj, 3f);
		Singleton<SoundManager>.Instance.PlaySound("JieSong", 1f);

		//把武器都隐藏起来,只有GameLevel.Instance.PeopleNum这个id的武器显示出来;
		var people = obj.GetComponentInChildren<People>();
		if (people == null)
		{
			return;
		}
		for (var i = 0; i < people.transform.childCount; i++)
		{
			var node = people.transform.GetChild(i);
			// Only the child whose index equals PeopleNum stays active; an index beyond the child
			// count hides them all.
			node.gameObject.SetActive(i == GameLevel.Instance.PeopleNum);
		}
	}
}
