/*
 * Endless mode level: on waking it resets double gold and FightLoseWnd.StateDead. After loading it
 * either runs a one-shot StartHandler or opens InGameMainWnd, plus CommentWnd when a comment
 * prompt is due. On losing it banks the run's gold and score once and opens the lose window.
 */
using UnityEngine;

/// <summary>
/// 无尽模式(主场景)
/// </summary>
public class EndlessLevel : GameLevel
{
    /// <summary>
    /// Hides the inherited Instance with a typed one that this class sets and clears itself.
    /// </summary>
    public static new EndlessLevel Instance { get; private set; }

    /// 加载完成后执行一次(再来一局)
    public static System.Action StartHandler;

    public override void OnAwake()
    {
        Instance = this;
        DoubleGold = false;
        FightLoseWnd.StateDead = 0;
        base.OnAwake();
    }

    public override void OnLoadingFinished()
    {
        base.OnLoadingFinished();

        if (StartHandler != null)
        {
            // Cleared before the call so the handler runs only once; a handler that sets
            // StartHandler again keeps it for the next load.
            System.Action handler = StartHandler;
            StartHandler = null;
            handler();
            return;
        }

        Window<InGameMainWnd>.Open();
        if (Singleton<PlayerDataManager>.Instance.CommentDue)
            Window<CommentWnd>.Open();
    }

    /// 结算: 先存入金币和最高分, 再打开结算界面
    public override void OnLose()
    {
        // base.OnLose stops level time, so a second call returns here and nothing is banked twice.
        if (!mUpdateLevelTime)
            return;

        base.OnLose();
        Window<FightMainWnd>.Close();
        // Level 3, Money 20, double gold and QuestMoney 5 bank (3*10+20)*2+5 = 105; quest money is
        // not doubled.
        Singleton<PlayerDataManager>.Instance.BankRun((Level * 10 + Money) * (DoubleGold ? 2 : 1) + QuestMoney, Fraction);
        Window<FightLoseWnd>.Open();
    }

    public override void OnExit()
    {
        if (Instance == this)
            Instance = null;
        base.OnExit();
    }
}
