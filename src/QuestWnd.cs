/*
 * Shows every quest from TaskManager as a row with its name, target text, completion mark and
 * rewards, then scrolls to the player's current quest. Start captures the current quest before
 * launching the Init coroutine, which relies on it for centering. The start button loads the level
 * scene only when a current quest exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client.Table;

public class QuestWnd : BaseWindow
{
    UIGrid mItemGrid;
    Transform mItemControl;
    UICenterOnChild mCenterOnChild;
    Task mCurrentQuest;

    public override void OnClickClose(GameObject sender)
    {
        Window<QuestWnd>.Close();
    }

    void Awake()
    {
        mItemGrid = transform.GetComponent<UIGrid>("Scroll View/ItemGrid");
        mItemControl = transform.Find("Scroll View/ItemGrid/ItemControl");
        mCenterOnChild = transform.GetComponent<UICenterOnChild>("Scroll View");

        NGUITools.SetActive(mItemControl.gameObject, false);
    }

    void Start()
    {
        mCurrentQuest = Singleton<PlayerDataManager>.Instance.CurrentQuest();

        StartCoroutine(Init());
    }

    /// <summary>
    /// Clears and rebuilds all rows on each run, in the order GetAllItem returns them.
    /// </summary>
    IEnumerator Init()
    {
        foreach (Transform child in mItemGrid.GetChildList())
        {
            NGUITools.Destroy(child.gameObject);
        }

        Transform onTarget = null;

        Task[] dataArr = Singleton<TaskManager>.Instance.GetAllItem();
        foreach (Task data in dataArr)
        {
            GameObject itemGameObject = NGUITools.AddChild(mItemGrid.gameObject, mItemControl.gameObject);
            NGUITools.SetActive(itemGameObject, true);

            UILabel labelName = itemGameObject.transform.GetComponent<UILabel>("LabelName");
            UILabel labelTarget = itemGameObject.transform.GetComponent<UILabel>("LabelTarget");
            UIGrid itemGrid = itemGameObject.transform.GetComponent<UIGrid>("ItemGrid");
            Transform itemControl = itemGameObject.transform.Find("ItemGrid/ItemControl");
            Transform spriteDone = itemGameObject.transform.Find("SpriteDone");

            // The reward template inside each row is hidden before it is passed to
            // UIHelper.AddRewardItems along with the row's reward grid.
            NGUITools.SetActive(itemControl.gameObject, false);

            labelName.text = string.Format(Localization.Get("任务{0}"), data.Id);
            // The type's description is a localized format string that takes the target count; two
            // fixed phrases in the result are then swapped for other wording.
            labelTarget.text = string.Format(Localization.Get(Singleton<TaskTypeManager>.Instance.GetItem(data.Type).Desc), data.Target)
                .Replace("警车", "敌车").Replace("警方单位", "敌方单位");
            // The done mark shows when the quest ID is in the player's completed list.
            NGUITools.SetActive(spriteDone.gameObject, Singleton<PlayerDataManager>.Instance.Data.Quest.Contains(data.Id));

            RewardBase rewardDataBase = Singleton<RewardBaseManager>.Instance.GetItem(data.RewardId);
            // A missing reward entry is logged, but the row is still added, just without rewards.
            if (rewardDataBase == null)
            {
                Debug.LogErrorFormat("找不到表格数据RewardBase QuestID[{0}] RewardBaseID[{1}]", data.Id, data.RewardId);
            }
            else
            {
                UIHelper.AddRewardItems(rewardDataBase, itemGrid, itemControl, false);
            }

            // Remembers the current quest's row; if none matches, no centering happens.
            if (mCurrentQuest != null && mCurrentQuest.Id == data.Id)
            {
                onTarget = itemGameObject.transform;
            }
        }
        mItemGrid.Reposition();

        // Centering waits until the end of the frame, after the grid has been repositioned.
        yield return new WaitForEndOfFrame();
        if (onTarget != null)
        {
            mCenterOnChild.CenterOn(onTarget);
        }
    }

    void OnClickButtonStart(GameObject sender)
    {
        // With no current quest the button does nothing.
        if (mCurrentQuest == null)
        {
            return;
        }

        LoadingHelper.LoadScene((int)EFixedSceneID.LEVEL);
    }
}
