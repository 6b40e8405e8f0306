/*
 * Runs quest mode for the player's first unfinished task. OnAwake reads the task and its goal
 * type. AddCount advances progress only for that goal and calls OnWin at the target, while OnLose
 * offers one revive per Relive row before ending the run. Both endings bank gold into the save
 * through Bank; on a win this happens one frame after the double-gold choice.
 */
using UnityEngine;
using System.Collections;
using Client.Table;

/// <summary>
/// 任务模式(关卡场景): 玩家当前任务
/// </summary>
public class QuestLevel : GameLevel
{
    public static new QuestLevel Instance { get; private set; }

    private Task mCurrentQuest;
    public Task CurrentQuest
    {
        get { return mCurrentQuest; }
    }

    /// 目标类型, 进度, 已复活次数
    private int mGoal;
    private int mCount;
    private int mRelive;

    public override void OnAwake()
    {
        Instance = this;
        mCurrentQuest = Singleton<PlayerDataManager>.Instance.CurrentQuest();
        mGoal = Singleton<TaskTypeManager>.Instance.GetItem(mCurrentQuest.Type).Type;
        DoubleGold = false;
        FightLoseWnd.StateDead = 0;
        base.OnAwake();
    }

    public override void OnLoadingFinished()
    {
        base.OnLoadingFinished();

        FightMainWnd wnd = Window<FightMainWnd>.Open();
        // The task-type description is filled in with the target, then its police wording is
        // replaced with enemy wording.
        wnd.BindQuestText(string.Format(Localization.Get(Singleton<TaskTypeManager>.Instance.GetItem(mCurrentQuest.Type).Desc), mCurrentQuest.Target).Replace("警车", "敌车").Replace("警方单位", "敌方单位"));
        wnd.UpdateDesc(mGoal, 0, mCurrentQuest.Target);
    }

    protected override void AddCount(int type)
    {
        base.AddCount(type);

        // Counts are ignored once the level has stopped updating, or when the type is not the
        // quest's goal.
        if (!mUpdateLevelTime || type != mGoal)
            return;

        mCount++;
        if (Window<FightMainWnd>.Exist)
            Window<FightMainWnd>.Instance.UpdateDesc(mGoal, mCount, mCurrentQuest.Target);

        if (mCount >= mCurrentQuest.Target)
            OnWin();
    }

    /// 完成: 奖励金币计入任务金币, 标记完成(道具钻石), 询问双倍
    public override void OnWin()
    {
        if (!mUpdateLevelTime)
            return;

        base.OnWin();
        // The reward's gold is added to the run total here, which is why FinishQuest grants no
        // gold.
        AddQuestMoney(Singleton<RewardBaseManager>.Instance.GetItem(mCurrentQuest.RewardId).Gold);
        FightLoseWnd.StateDead = 3;
        Singleton<PlayerDataManager>.Instance.FinishQuest(mCurrentQuest.Id);
        Window<FightMainWnd>.Close();

        // 顺序: ConfirmHandler 打开 FightLoseWnd -> QuestDoubleWnd 随后才设 DoubleGold -> 下一帧入账(FightLoseWnd 第三次 WaitForFixedUpdate 才读)
        Window<QuestDoubleWnd>.Open().ConfirmHandler = () =>
        {
            Window<FightLoseWnd>.Open();
            StartCoroutine(DelayBank());
        };
    }

    /// 被捕或死亡: 还有复活次数则询问复活
    public override void OnLose()
    {
        if (!mUpdateLevelTime || Window<SceneReviveWnd>.Exist)
            return;

        Relive[] relives = Singleton<ReliveManager>.Instance.GetAllItem();
        // mRelive counts the revives offered so far; with two Relive rows, the third loss skips
        // the prompt and ends the run.
        if (mRelive < relives.Length)
        {
            SceneReviveWnd wnd = Window<SceneReviveWnd>.Open();
            wnd.Bind(relives[mRelive++]);
            wnd.ConfirmHandler = () =>
            {
                Singleton<UnitManager>.Instance.LocalPlayer.Revive();
            };
            wnd.CancleHandler = Lose;
            return;
        }

        Lose();
    }

    private void Lose()
    {
        base.OnLose();
        Window<FightMainWnd>.Close();
        Bank();
        Window<FightLoseWnd>.Open();
    }

    private IEnumerator DelayBank()
    {
        yield return null;
        Bank();
    }

    /// 与 FightLoseWnd 显示的总金币一致; 任务模式不计最高分
    private void Bank()
    {
        // Example: Level 3, Money 50, doubled, QuestMoney 200 gives (30 + 50) * 2 + 200 = 360;
        // only the run part is doubled.
        Singleton<PlayerDataManager>.Instance.BankRun((Level * 10 + Money) * (DoubleGold ? 2 : 1) + QuestMoney, 0);
    }

    public override void OnExit()
    {
        if (Instance == this)
            Instance = null;
        base.OnExit();
    }
}
