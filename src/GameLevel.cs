/*
 * Runs one play session's scoring and escalation. A repeating one-second tick adds time and a
 * point, and crossing score thresholds raises a level. Each level loads a LevelBase row and starts
 * delayed coroutines that spawn pursuing units at respawn points around the local player. Scene
 * events are tallied locally and then forwarded to BaseLevel, and money is kept as run money plus
 * quest money, shown together as one sum. A delivery flow shares mPeople, mDirection, mXZ and
 * mTarget: AddPeople starts it, AddXZ places a target three grid steps away, and ToPeople pays out
 * and ends it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataTable;
using Client.Table;

public class GameLevel : BaseLevel
{
    public static bool DoubleGold;
    /// 分数
    private int mFraction;
    public int Fraction
    {
        get { return mFraction; }
    }
    
    /// 金币
    private int mMoney;
    public int Money
    { get { return mMoney; } }

    /// <summary>
    /// Current escalation level, written only by BindLevel; it stays 0 until a BindLevel call
    /// succeeds.
    /// </summary>
    private int mLevel;
    public int Level
    {
        get { return mLevel; }
    }

    /// <summary>
    /// Kept apart from mMoney and never passed to base.AddGold; the HUD shows the sum of both.
    /// </summary>
    private int mQuestMoney;
    public int QuestMoney
    {
        get { return mQuestMoney; }
    }

    /// <summary>
    /// Chooses where the delivery target is sought, in grid cells: 0 is +y, 1 is -y, 2 is -x, 3 is
    /// +x, each three cells from mXZ.
    /// </summary>
    private int mDirection = 0;
    public int Direction
    {
        get { return mDirection; }
    }
    
    /// 击翻警车
    private int mPoliceCar;
    public int PoliceCar
    {
        get { return mPoliceCar; }
    }

    /// 货物
    private int mSceneItem;
    public int SceneItem
    { get { return mSceneItem; } }

    /// 金币
    private int mSceneGold;
    public int SceneGold
    { get { return mSceneGold; } }

    /// 树
    private int mSceneTree;
    public int SceneTree
    { get { return mSceneTree; } }

    /// 水车
    private int mWaterCar;
    public int WaterCar
    { get { return mWaterCar; } }

    /// 物品
    private int mSceneGoods;
    public int SceneGoods
    { get { return mSceneGoods; } }

    /// <summary>
    /// True while a delivery is active; it also freezes mXZ so the three-cell offset is measured
    /// from where the delivery began.
    /// </summary>
    private bool mPeople = false;
    public bool People
    { get { return mPeople; } }

    private Int2 mXZ;
    /// <summary>
    /// Null means no target point has been placed yet, which keeps AddXZ checking for one.
    /// </summary>
    private Transform mTarget;

    public Transform Target
    {
        get { return mTarget; }
        set { mTarget = value; }
    }

    public int PeopleNum { get; set; }

    private Transform mLookAt;

    /// <summary>
    /// Hides the base Instance; it is valid only after OnAwake has run.
    /// </summary>
    public static new GameLevel Instance { get; private set; }

    private LevelBase mLevelBase;

    public override void OnAwake()
    {
        Instance = this;

        // GetInt returns 0 for a missing key, so a fresh install starts unmuted and with hard
        // shadows. SetMute needs MainScript.Instance to exist already.
        SetMute(PlayerPrefs.GetInt("Mute"));
        SetSave(PlayerPrefs.GetInt("Save"));

        // Starts the score and spawn tick after one second and repeats it every second for as long
        // as this component runs.
        InvokeRepeating("UpdateLevel", 1, 1);

        base.OnAwake();
    }

    public override void OnStart()
    {
        // The player is spawned from the saved role before the base start logic runs.
        PoolUnitHelper.SpawnLocalPlayer(Singleton<PlayerDataManager>.Instance.Data.Role);
        base.OnStart();
    }

    public override void OnLoadingFinished()
    {
        base.OnLoadingFinished();
    }

    public override void OnFight()
    {
        // The marker is shown only in endless mode or in a SaveHeroTime quest.
        if ((EndlessLevel.Instance != null) ||
            (QuestLevel.Instance != null && QuestLevel.Instance.CurrentQuest.Type == (int)QuestType.SaveHeroTime))
        {
            LocalPlayer localPlayer = Singleton<UnitManager>.Instance.LocalPlayer;
            if (localPlayer != null && localPlayer.UnitInfo != null && localPlayer.Dead == false)
            {
                // rotation * forward is the player's unit facing vector, so the marker lands 60
                // units straight ahead at the same height.
                PoolPrefabHelper.SpawnPrefab("Quan_ShangChe", localPlayer.Transform.position + localPlayer.Transform.rotation * Vector3.forward * 60, Quaternion.identity);
            }
        }

        base.OnFight();
    }

    public override void OnWin()
    {
        base.OnWin();
    }

    public override void OnLose()
    {
        base.OnLose();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void OnDead(Unit unit)
    {
        if (!mUpdateLevelTime)
            return;

        BindLevel(mLevel);
        base.OnDead(unit);
    }

    /// 等级
    private void UpdateLevel()
    {
        // Does nothing while the base timing flag is off. Otherwise it adds time and one point;
        // spawning also waits until a level row has loaded.
        if (!mUpdateLevelTime)
            return;

        AddTime();
        AddFraction(1);

        if (mLevelBase == null)
            return;

        var unitManager = Singleton<UnitManager>.Instance;
        // Each deficit is the table quota minus the live count. For example, a quota of 4 police
        // cars with 2 alive gives 2.
        int policeCarNum = mLevelBase.PoliceCar - unitManager.PoliceCar.Count;
        int armoredCarNum = mLevelBase.ArmoredCar - unitManager.ArmoredCar.Count;
        int heavyArmoredCarNum = mLevelBase.HeavyArmoredCar - unitManager.HeavyArmoredCar.Count;
        int tankNum = mLevelBase.Tank - unitManager.Tank.Count;

        // Each category with a positive deficit that passes its level gate starts at most one
        // spawn per tick, after a one-second delay.
        if (policeCarNum > 0)
        {
            if (mLevel == 1)
            {
                policeCarNum--;

                StartCoroutine(AddUnit(1002, 1));
            }
        }
        if (armoredCarNum > 0)
        {
            if (mLevel > 4)
            {
                StartCoroutine(AddUnit(1002, 1));
            }
        }
        if (heavyArmoredCarNum > 0)
        {
            if (mLevel > 8)
            {
                StartCoroutine(AddUnit(1002, 1));
            }
        }
        if (tankNum > 0)
        {
            StartCoroutine(AddUnit(1003, 1));
        }
    }

    public void AddFraction(int num)
    {
        if (!mUpdateLevelTime)
            return;

        // Levels are reached when the score strictly exceeds each threshold. The checks run in
        // ascending order, so a large gain calls BindLevel once for every level passed. For
        // example, 50 points at score 15 and level 1 gives 65, which binds level 2 and then level
        // 3.
        mFraction += num;

        if (mFraction > 1 && mLevel < 1)
        {
            BindLevel(1);
        }

        if (mFraction > 19 && mLevel < 2)
        {
            BindLevel(2);
        }

        if (mFraction > 39 && mLevel < 3)
        {
            BindLevel(3);
        }

        if (mFraction > 69 && mLevel < 4)
        {
            BindLevel(4);
        }

        if (mFraction > 109 && mLevel < 5)
        {
            BindLevel(5);
        }

        if (mFraction > 149 && mLevel < 6 )
        {
            BindLevel(6);
        }

        if (mFraction > 169 && mLevel < 7)
        {
            BindLevel(7);
        }

        if (mFraction > 219 && mLevel < 8)
        {
            BindLevel(8);
        }

        if (mFraction > 269 && mLevel < 9)
        {
            BindLevel(9);
        }

        if (mFraction > 319 && mLevel < 10)
        {
            BindLevel(10);
        }
            
        // Updates the HUD only if the fight window is open.
        if (Window<FightMainWnd>.Exist)
        {
            Window<FightMainWnd>.Instance.BindFraction(mFraction);
        }
    }

    // 绑定级别
    private void BindLevel(int level)
    {
        // Escalation is off when MainScript hides police cars or the player's Quest collection
        // lacks 5. mLevel then stays at 0 and mLevelBase stays null, so UpdateLevel never spawns
        // anything.
        if ((MainScript.Instance != null && MainScript.Instance.HidePoliceCar) || Singleton<PlayerDataManager>.Instance.Data.Quest.Contains(5) == false)
            return;

        if (mLevel == level)
            return;

        mLevel = level;
        mLevelBase = Singleton<LevelBaseManager>.Instance.GetItem(level);

        if (Window<FightMainWnd>.Exist)
        {
            Window<FightMainWnd>.Instance.BindLevel(level);
        }
 
        // A level with a flying unit id kills any existing flying unit and spawns a new one two
        // seconds later.
        if (mLevelBase.Fly > 0)
        {
            if (Singleton<UnitManager>.Instance.Fly == null)
            {
                StartCoroutine(AddUnit(mLevelBase.Fly, 2f));
            }
            else
            {
                Singleton<UnitManager>.Instance.Fly.SetIsDead(true);
                StartCoroutine(AddUnit(mLevelBase.Fly, 2f));
            }
        }
    }

    /// 多久时间添加一辆警车
    private IEnumerator AddUnit(int id, float time)
    {
        // The player is checked after the delay, so a player who dies while it runs cancels the
        // spawn.
        yield return new WaitForSeconds(time);

        LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;

        if (player == null || player.UnitInfo == null || player.Dead)
        {
            yield break;
        }

        Vector3 respawn = GetRespawn();

        UnitBase policeUnit = Singleton<UnitBaseManager>.Instance.GetItem(id);

        if (policeUnit == null)
        {
            Debug.LogErrorFormat("AddUnit: 找不到表格数据UnitBase[{0}]", id);
            yield break;
        }

        // The prefab path comes from the UnitBase row, and the unit is created fresh rather than
        // taken from the pool.
        GameObject police = GameObject.Instantiate(Resources.Load<GameObject>(policeUnit.Prefab)) as GameObject;
        UnitInfo info = police.GetComponent<UnitInfo>();

        if (info == null)
        {
            yield break;
        }

        // Atan2(dx, dz) measures yaw from +z toward +x, matching Unity's Y rotation, so the unit
        // faces the player. For example, with the player 10 units along +x and dz 0, the yaw is
        // 90°. Height is forced to 0.
        float dx = player.Transform.position.x - respawn.x;
        float dz = player.Transform.position.z - respawn.z;
        float angle = Mathf.Atan2(dx, dz);
        info.transform.position = new Vector3(respawn.x, 0, respawn.z);
        info.transform.eulerAngles = new Vector3(0, angle * Mathf.Rad2Deg, 0);
        info.OnSpawned();

        // Units with a follow AI are pointed at the player at once.
        if (info.Unit.FollowAI != null)
        {
            info.Unit.FollowAI.BindTarget(player.Transform);
        }
    }

    /// 添加金币
    public override void AddGold(int num)
    {
        mMoney += num;

        if (Window<FightMainWnd>.Exist)
        {
            // Gold from the base counts is shown added to quest money.
            Window<FightMainWnd>.Instance.BindMoney(mMoney + mQuestMoney);
        }
 
        base.AddGold(num);
    }

    /// 添加击翻警车
    public override void AddPoliceCar()
    {
        mPoliceCar ++;
        base.AddPoliceCar();
    }

    /// 添加击翻车次数
    public override void AddSceneItem()
    {
        mSceneItem ++;
        base.AddSceneItem();
    }

    public void AddQuestMoney(int num)
    {
        mQuestMoney += num;

        if (Window<FightMainWnd>.Exist)
        {
            // Only the HUD is updated; the base class is not told about quest gold.
            Window<FightMainWnd>.Instance.BindMoney(mMoney + mQuestMoney);
        }
    }

    /// 添加金币次数
    public override void AddSceneGold()
    {
        mSceneGold ++;
        base.AddSceneGold();
    }

    /// 添加树次数
    public override void AddTree()
    {
        mSceneTree ++;
        base.AddTree();
    }

    public override void AddWaterCar()
    {
        mWaterCar ++;
        base.AddWaterCar();
    }

    /// 添加物品
    public override void AddPeople()
    {
        // The base handler always runs. A new delivery starts only if none is active and the
        // player is alive.
        base.AddPeople();
        
        if (mPeople) 
            return;

        LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;
        if (player == null || player.UnitInfo == null || player.Dead)
            return;

        // Random.Range with ints excludes the maximum, so the direction is 0 to 3. mXZ is not
        // reset here, so the reference cell is the last one recorded before mPeople became true.
        mDirection = Random.Range(0, 4);
        mLookAt = PoolPrefabHelper.SpawnPrefab("LookAt", Vector3.zero);
        mTarget = null;
        mPeople = true;
    }

    public override void ToPeople()
    {
        // This completes a delivery only while one is active and the player is alive.
        base.ToPeople();
        if (!this.People)
            return;

        LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;
        if (player == null || player.UnitInfo == null || player.Dead)
            return;

        if (mLookAt != null)
        {
            PoolPrefabHelper.DespawnPrefab(mLookAt);
        }

        if (ProceduralWorld.Instance != null && ProceduralWorld.Instance.CurrentTilesInfo != null)
        {
            ProceduralWorld.Instance.CurrentTilesInfo.BindAddPoint();
        }

        // The reward is GoodsGold from the first settings row, paid as quest money.
        int gold = Singleton<SettingManager>.Instance.GetAllItem()[0].GoodsGold;
        AddQuestMoney(gold);

        // Fifty points can cross several level thresholds at once; see AddFraction.
        AddFraction(50);
        mSceneGoods++;

        if (player.UnitInfo.UnitNameBox != null)
        {
            player.UnitInfo.UnitNameBox.OnInfoPopup(string.Format("{0}+{1}", Localization.Get("金币"), gold), Color.yellow, 2);
        }

        mTarget = null;
        mPeople = false;
    }

    /// 记录点
    public void AddXZ(Int2 xz)
    {
        if (mTarget == null)
        {
            switch (mDirection)
            {
                case 0:
                    // The target appears only when the new cell is exactly three steps away along
                    // the chosen axis. For example, with direction 0 and mXZ.y = 5, it is created
                    // on entering y = 8.
                    if (mXZ.y + 3 == xz.y)
                    {
                        CreateToPoint(xz);
                    }
                    break;
                case 1:
                    if (mXZ.y - 3 == xz.y)
                    {
                        CreateToPoint(xz);
                    }
                    break;
                case 2:
                    if (mXZ.x - 3 == xz.x)
                    {
                        CreateToPoint(xz);
                    }
                    break;
                case 3:
                    if (mXZ.x + 3 == xz.x)
                    {
                        CreateToPoint(xz);
                    }
                    break;
            }
        }
 
        // The reference cell follows every reported cell until a delivery starts, then stays
        // fixed.
        if (!mPeople)
        {
            mXZ = xz;
        }
    }

    /// 创建一个目标点
    private void CreateToPoint(Int2 xz)
    {
        if (ProceduralWorld.Instance != null)
        {
            ProceduralWorld.ProceduralTile procedural = ProceduralWorld.Instance.TilesExise(xz);

            // If the tile is not loaded or has no info component, mTarget stays null so a later
            // cell report can retry.
            if (procedural == null || procedural.prefab == null)
                return;

            ProceduralTilesInfo info = procedural.prefab.GetComponent<ProceduralTilesInfo>();

            if (info == null)
                return;

            mTarget = info.BindToPoint();
        }
    }

    /// 重生点
    public Vector3 GetRespawn()
    {
        Vector3 vec = Vector3.zero;
        LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;

        // The zero vector is returned when there is no live player.
        if (player == null || player.UnitInfo == null || player.Dead)
        {
            return vec;
        } 

        if (ProceduralWorld.Instance == null || ProceduralWorld.Instance.CurrentTilesInfo == null)
        {
            // Without tile data, the spawn point is roughly 20 to 30 units from the player along a
            // random axis.
            int dir = Random.Range(0, 4);
            Vector3 offset = Vector3.zero;
            
            if (dir == 0)
            {
                offset = new Vector3(Random.Range(20, 30), 0, 0);
            }
            else if (dir == 1)
            {
                offset = new Vector3(Random.Range(-20, -30), 0, 0);
            }
            else if (dir == 2)
            {
                offset = new Vector3(0, 0, Random.Range(20, 30));
            }
            else if (dir == 3)
            {
                offset = new Vector3(0, 0, Random.Range(-20, -30));
            }

            vec = player.Transform.position + offset;
        }
        else
        {
            List<Transform> attack = new List<Transform>();

            for (int i = 0; i < ProceduralWorld.Instance.CurrentTilesInfo.RespawnPoint.Length; i ++)
            {
                // Tile respawn points more than 25 units from the player are preferred, so units
                // do not appear on top of the player.
                if (Vector3.Distance(player.Transform.position, ProceduralWorld.Instance.CurrentTilesInfo.RespawnPoint[i].position) > 25)
                {
                    attack.Add(ProceduralWorld.Instance.CurrentTilesInfo.RespawnPoint[i]);
                }
            }

            if (attack.Count > 0)
            {
                vec = attack[Random.Range(0, attack.Count)].position;
            }
            else
            {
                // If every point is within 25 units, any point on the tile is used.
                vec = ProceduralWorld.Instance.CurrentTilesInfo.RespawnPoint[Random.Range(0, ProceduralWorld.Instance.CurrentTilesInfo.RespawnPoint.Length)].position;
            }
        }
         
        return vec;
    }

    /// 静音
    public void SetMute(int state)
    {
        PlayerPrefs.SetInt("Mute", state);
       
        // The mixer's "Pitch" parameter is set to 0 when muted (state 1) and to 1 otherwise.
        MainScript.Instance.AudioMixers.SetFloat("Pitch", state == 1 ? 0 : 1);
    }

    ///  效果
    public void SetSave(int state)
    {
        PlayerPrefs.SetInt("Save", state);

        // The light is found by name each call. State 1 turns shadows off, and any other value
        // gives hard shadows.
        Light light = GameObject.Find("Directional light").GetComponent<Light>();
        
        if (light != null)
        {
            light.shadows = state == 1 ? UnityEngine.LightShadows.None : UnityEngine.LightShadows.Hard;
        }
    }
 
    public override void OnRevive()
    {
        // Each revive picks a new delivery direction, keeping the current reference cell.
        mDirection = Random.Range(0, 4);
        base.OnRevive();
    }

    public void AddXZ()
    {
        // Unlike the overload, this version works only during an active delivery and reads the
        // cell from the world instead of a parameter.
        if(!mPeople)
            return;

        if (mTarget == null)
        {
             Int2 xz = ProceduralWorld.Instance.CurrentXZ;

            switch (mDirection)
            {
                case 0:
                    if (mXZ.y + 3 == xz.y)
                    {
                        CreateToPoint(xz);
                    } 
                    break;
                case 1:
                    if (mXZ.y - 3 == xz.y)
                    {
						CreateToPoint(xz);
                    }
                    break;
                case 2:
                    if (mXZ.x - 3 == xz.x)
                    {
                        CreateToPoint(xz);
                    }
                    break;
                case 3:
                    if (mXZ.x + 3 == xz.x)
                    {
                        CreateToPoint(xz);
                    }
                    break;
            }
        }
    }

    public void ResetTarget()
    {
        // Restarts the delivery from the player's current cell with a new direction. Unlike
        // AddPeople, it spawns no LookAt marker.
        mDirection = Random.Range(0, 4);
        mXZ = ProceduralWorld.Instance.CurrentXZ;
        mTarget = null;
        mPeople = true;
    }
}
