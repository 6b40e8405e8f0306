/*
 * Fills a procedural tile with pooled gold, traffic cars, level-dependent obstacles, a crowd and a
 * random buff when it spawns, and returns all of them when it despawns. OnSpawned is a coroutine
 * that spaces out spawns with waits while the level clock runs. Each object it creates is recorded
 * in a private list, so OnDespawned can return pooled objects that are still active, destroy the
 * instantiated obstacles, and then clear every list. BindAddPoint and RemovePoint add and remove
 * the crowd on their own, and BindToPoint spawns the exit marker that OnDespawned later releases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataTable;

public class ProceduralTilesInfo : MonoBehaviour {
    public EProceduralTilesInfo Top, Bottom, Left, Right;
    /// <summary>金币出生点</summary>
    public Transform[] GoldPoint ;
    /// <summary>阻碍出生点，用来摆放场景上的障碍物</summary>
    public Transform[] ObstructPoint;
    /// <summary>车出生点，用来摆放场上的混乱车辆</summary>
    public Transform[] CarPoint;
    /// <summary>出生点，用来确定玩家起点在哪里</summary>
    public Transform[] RespawnPoint;
    /// <summary>BUFF出生点</summary>
    public Transform[] BuffPoint;
    /// <summary>人群出生点</summary>
    public Transform[] PeoplePoint;
    public Transform ToPoint;

    /// <summary>出生的金币</summary>
    private List<GameObject> mGoldList = new List<GameObject>();
    /// <summary>出生的阻碍物</summary>
    private List<GameObject> mObstructList = new List<GameObject>();
    /// <summary>出生的车辆，并不一定要障碍玩家道路，只是为了造成混乱（比如南京东路……好多车，只有罚单）</summary>
    private List<GameObject> mCarList = new List<GameObject>();
    /// <summary>出生的BUFF</summary>
    private List<Transform> mBuffList = new List<Transform>();
    /// <summary>人群的List</summary>
    private List<Transform> mPeopleList = new List<Transform>();
    /// <summary>玩家最终会走向的点（目前只有20车尾端有出生）</summary>
    private Transform mToPoint;

    private IEnumerator OnSpawned() {
        //第一步，如果在游戏中的时间也边走边走出来金币，等等等等
        if (GameLevel.Instance != null && GameLevel.Instance.UpdateLevelTime) {
            // Gold appears only while the level timer is updating, one coin every 0.1 s, so five
            // points take about half a second to fill.
            for (int i = 0; i < GoldPoint.Length; i++) {
                var go = PoolPrefabHelper.SpawnPrefab("Money", GoldPoint[i].position, GoldPoint[i].rotation);
                mGoldList.Add(go.gameObject);
                yield return new WaitForSeconds(0.1f);
            }
        }

        //随机出生车辆
        if (GameLevel.Instance != null) {
            // CarPoint is read in pairs as start and end of a route: four points give two cars,
            // routed 0→1 and 2→3, so an odd length would index past the end.
            for (int i = 0; i < CarPoint.Length; i += 2) {
                // Random.Range with int bounds excludes the upper bound, so the unit id is one of
                // 2000 to 2008.
                var car = PoolUnitHelper.SpawnUnit(2000 + UnityEngine.Random.Range(0, 9));
                mCarList.Add(car.gameObject);
                var moveTo = car.GetComponent<MoveToPoints>();
                moveTo.Bind(new List<Transform>() { CarPoint[i], CarPoint[i + 1], });

                //如果在游戏中，时间会等车吧，到人家出生点以后才出生说
                if (GameLevel.Instance.UpdateLevelTime) {
                    yield return new WaitForSeconds(0.3f);
                } else {
                    // When the timer is not updating, the loop stops after the first car, so only
                    // one car is spawned.
                    break;
                }
            }
        }

        //出生阻碍物
        if (GameLevel.Instance != null && GameLevel.Instance.Level > 2) {
            for (int i = 0; i < ObstructPoint.Length; i++) {
                //根据关卡选择阻碍物
                var name = "Zudang_01";
                // Only levels 3, 5, 7 and 9 are matched. Any other level above 2, such as 6, keeps
                // the default Zudang_01.
                switch (GameLevel.Instance.Level) {
                    case 3:
                        name = "Zudang_01";
                        break;
                    case 5:
                        name = "Zudang_02";
                        break;
                    case 7:
                        name = "Zudang_03";
                        break;
                    case 9:
                        name = "Zudang_04";
                        break;
                }
                var prefab = Resources.Load<GameObject>(name);
                // Obstacles are created with Instantiate rather than taken from the pool, which is
                // why OnDespawned destroys them instead of despawning them.
                var go = Instantiate(prefab, ObstructPoint[i].position, ObstructPoint[i].rotation) as GameObject;
                mObstructList.Add(go.gameObject);
                yield return new WaitForSeconds(0.5f);
            }
        }

        //是否要出生人啊，如果这条地铁数据配了的话
        if (GameLevel.Instance != null) {
            // The crowd needs three things: no quest, or a SaveHeroTime quest; a running timer;
            // and People being false.
            if (QuestLevel.Instance == null || QuestLevel.Instance.CurrentQuest.Type == (int)QuestType.SaveHeroTime) {//正常游戏的情况下才出现角色
                if (GameLevel.Instance.UpdateLevelTime && !GameLevel.Instance.People) {
                    if (PeoplePoint != null) BindAddPoint();
                }

            }
        }

        if (BuffPoint.Length > 0) {
            var random = UnityEngine.Random.Range(0, 100);
            // Range(0, 100) yields 0 to 99, and values 0 to 94 pass the test, which is 95 of 100
            // outcomes.
            if ((random - 95) < 0) {
                //95%概率出生BUFF
                var trans = BuffPoint[UnityEngine.Random.Range(0, BuffPoint.Length)];
                // Picks one of four buffs with equal odds. The spawn point is chosen separately
                // from every BuffPoint.
                var buff = UnityEngine.Random.Range(0, 4);
                switch (buff) {
                    case 0:
                        mBuffList.Add(PoolPrefabHelper.SpawnPrefab("Shield", trans.position, trans.rotation));
                        break;
                    case 1:
                        mBuffList.Add(PoolPrefabHelper.SpawnPrefab("Xiuli", trans.position, trans.rotation));
                        break;
                    case 2:
                        mBuffList.Add(PoolPrefabHelper.SpawnPrefab("Money02", trans.position, trans.rotation));
                        break;
                    case 3:
                        mBuffList.Add(PoolPrefabHelper.SpawnPrefab("Boom", trans.position, trans.rotation));
                        break;

                }
            }
        }

    }

    public void OnDespawned() {
        StopCoroutine("OnSpawned");
        for (int i = 0; i < mGoldList.Count; i++) {
            // Inactive entries are skipped and not despawned again. The same check is used for
            // cars, buffs and the crowd.
            if (mGoldList[i].activeSelf) {
                PoolPrefabHelper.DespawnPrefab(mGoldList[i].transform);
            }
        }
        for (int i = 0; i < mObstructList.Count; i++) {
            Destroy(mObstructList[i]);
        }
        for (int i = 0; i < mCarList.Count; i++) {
            if (mCarList[i].activeSelf) {
                PoolUnitHelper.DespawnUnit(mCarList[i].transform);
            }
        }
        for (int i = 0; i < mBuffList.Count; i++) {
            if (mBuffList[i].gameObject.activeSelf) {
                PoolPrefabHelper.DespawnPrefab(mBuffList[i].transform);
            }

        }
        for (int i = 0; i < mPeopleList.Count; i++) {
            if (mPeopleList[i].gameObject.activeSelf) {
                PoolPrefabHelper.DespawnPrefab(mPeopleList[i].transform);
            }

        }
        // mToPoint is the spawned marker, but the check against the level target uses the authored
        // ToPoint, because that is what BindToPoint returns.
        if (mToPoint != null && mToPoint.gameObject.activeSelf) {
            //如果最终的点相等，则跳转到GameOVer
            if (GameLevel.Instance != null && GameLevel.Instance.Target != null
                && GameLevel.Instance.Target == ToPoint) {
                GameLevel.Instance.ResetTarget();
            }
            PoolPrefabHelper.DespawnPrefab(mToPoint);
        }
        // Clearing every list and mToPoint lets the next OnSpawned and BindAddPoint start from an
        // empty tile.
        mGoldList.Clear();
        mObstructList.Clear();
        mCarList.Clear();
        mBuffList.Clear();
        mPeopleList.Clear();
        mToPoint = null;
    }

    /// <summary>在人群出生点出生上车的人群</summary>
    public void BindAddPoint() {
        // Once the crowd exists, later calls do nothing, so repeated calls cannot stack crowds.
        // RemovePoint empties the list so the crowd can be spawned again.
        if (mPeopleList.Count > 0) {
            return;
        }
        for (int i = 0; i < PeoplePoint.Length; i++) {
            var go = PoolPrefabHelper.SpawnPrefab("Quan_ShangChe", PeoplePoint[i].position, PeoplePoint[i].rotation);
            mPeopleList.Add(go);
        }
    }

    /// <summary>绑定ToPoint，玩家通关时刷新该点的transform去到达地铁口</summary>
    public Transform BindToPoint() {
        // Without an authored ToPoint, no marker is spawned and the caller gets null.
        if (ToPoint == null) {
            return null;
        }
        mToPoint = PoolPrefabHelper.SpawnPrefab("Quan_XiaChe", ToPoint.position, ToPoint.rotation);
        // Returns the authored point, not the spawned marker stored in mToPoint.
        return ToPoint;
    }

    /// <summary>
    /// Returns only the crowd and leaves the other spawned objects in place.
    /// </summary>
    public void RemovePoint() {
        for (int i = 0; i < mPeopleList.Count; i++) {
            if (mPeopleList[i].gameObject.activeSelf) {
                PoolPrefabHelper.DespawnPrefab(mPeopleList[i].transform);
            }
        }
        mPeopleList.Clear();
    }
}
