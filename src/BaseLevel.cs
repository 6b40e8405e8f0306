/*
 * Base for level MonoBehaviours: Awake, Start and OnDestroy forward to virtual hooks, and Instance
 * points at the last woken level until that level exits. OnFight starts level time and OnWin and
 * OnLose stop it, and AddCount reports task progress to PlayerDataManager only while it runs. The
 * Add methods map game events to task type numbers 1 to 7, while AddGold and AddPeople report
 * nothing here.
 */
using UnityEngine;

/// <summary>
/// 关卡基类: 关卡时间, 生命周期钩子, 目标计数
/// </summary>
public class BaseLevel : MonoBehaviour
{
    public static BaseLevel Instance { get; private set; }

    /// 关卡时间是否在走
    protected bool mUpdateLevelTime;
    public bool UpdateLevelTime
    {
        get { return mUpdateLevelTime; }
    }

    private void Awake()
    {
        // Set before OnAwake so subclass code in OnAwake already sees Instance.
        Instance = this;
        OnAwake();
    }

    private void Start()
    {
        OnStart();
    }

    private void OnDestroy()
    {
        OnExit();
    }

    public virtual void OnAwake()
    {
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnLoadingFinished()
    {
    }

    /// 开始
    public virtual void OnFight()
    {
        mUpdateLevelTime = true;
    }

    public virtual void OnWin()
    {
        mUpdateLevelTime = false;
    }

    public virtual void OnLose()
    {
        mUpdateLevelTime = false;
    }

    public virtual void OnExit()
    {
        // Cleared only when it still points here, so a newer level that has already woken keeps
        // it.
        if (Instance == this)
            Instance = null;
    }

    /// 本地玩家死亡即结束
    public virtual void OnDead(Unit unit)
    {
        if (unit.UnitType == EUnitType.LOCAL_PLAYER)
            OnLose();
    }

    public virtual void OnRevive()
    {
    }

    /// 存活时间(每秒)
    protected void AddTime()
    {
        AddCount(1);
    }

    public virtual void AddGold(int num)
    {
    }

    public virtual void AddPoliceCar()
    {
        AddCount(2);
    }

    public virtual void AddSceneItem()
    {
        AddCount(3);
    }

    public virtual void AddSceneGold()
    {
        AddCount(4);
    }

    public virtual void AddTree()
    {
        AddCount(5);
    }

    public virtual void AddWaterCar()
    {
        AddCount(6);
    }

    public virtual void AddPeople()
    {
    }

    public virtual void ToPeople()
    {
        AddCount(7);
    }

    /// 目标计数, 类型同 FightMainWnd.UpdateDesc (只在关卡时间内计)
    protected virtual void AddCount(int type)
    {
        // Events outside level time, such as after OnWin or before OnFight, are not counted.
        if (mUpdateLevelTime)
            Singleton<PlayerDataManager>.Instance.AddTaskCount(type, 1);
    }
}
