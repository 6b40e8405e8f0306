/*
 * The reward popup shows the gold passed to BindGold. Close clicks are ignored until DelayClose
 * runs, 3 seconds after Awake.
 */
using UnityEngine;

public class FightRewardWnd : BaseWindow
{
    private UILabel mLabelGold;

    /// <summary>
    /// This stays false until DelayClose sets it, so OnClickClose does nothing before then.
    /// </summary>
    private bool mClose;

    public override void OnClickClose(GameObject sender)
    {
        if (mClose)
        {
            Window<FightRewardWnd>.Close();
        }
    }

    /// <summary>
    /// 绑定奖励金币数量
    /// </summary>
    /// <param name="gold"></param>
    public void BindGold(int gold)
    {
        mLabelGold.text = gold.ToString();
    }

    private void Awake()
    {
        mLabelGold = transform.GetComponent<UILabel>("LabelGold");

        //间隔3s才可关闭
        Invoke("DelayClose", 3.0f);
    }

    private void DelayClose()
    {
        mClose = true;
    }
}
