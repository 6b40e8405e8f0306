/*
 * Shows two tabbed lists, daily quests and achievements, plus three activity chest buttons. Bind
 * or a toggle sets mType and calls InitType. InitType rebuilds the chosen list from the task
 * tables and player data, then refreshes the chest buttons. Every successful claim calls InitType
 * again, so the view is rebuilt rather than patched. Each row is cloned from a hidden ItemControl
 * template and stores its table row as user data, which the claim handlers read back from the
 * button's parent.
 */
using UnityEngine;
using Client.Table;

public class DailyQuestWnd : BaseWindow
{
    private EDailyQuestWnd mType;
    private UIToggle mToggleDailyQuest;
    private UIToggle mToggleAchievement;
    private Transform mDailyQuest;
    private Transform mAchievement;
    /// <summary>
    /// The GameObject names of these buttons are parsed as TaskActive IDs, so they must be integer
    /// strings or int.Parse throws.
    /// </summary>
    private UIButton mButtonChest1;
    private UIButton mButtonChest2;
    private UIButton mButtonChest3;

    public override bool ResourcesWnd
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// InGameMainWnd is opened only when it doesn't already exist, which avoids a second instance.
    /// </summary>
    public override void OnClickClose(GameObject sender)
    {
        Window<DailyQuestWnd>.Close();
        if (Window<InGameMainWnd>.Exist)
            return;
        Window<InGameMainWnd>.Open();
    }

    private void Awake()
    {
        this.mDailyQuest = this.transform.Find("DailyQuest");
        this.mAchievement = this.transform.Find("Achievement");
        this.mToggleDailyQuest = this.transform.GetComponent<UIToggle>("ToggleDailyQuest");
        this.mToggleAchievement = this.transform.GetComponent<UIToggle>("ToggleAchievement");
        this.mButtonChest1 = this.transform.GetComponent<UIButton>("DailyQuest/1");
        this.mButtonChest2 = this.transform.GetComponent<UIButton>("DailyQuest/2");
        this.mButtonChest3 = this.transform.GetComponent<UIButton>("DailyQuest/3");
    }

    public void Bind(EDailyQuestWnd type)
    {
        this.mType = type;
        this.InitType();
    }

    private void InitType()
    {
        // A value outside the two cases leaves both panels as they were but still refreshes the
        // chest buttons.
        switch (this.mType)
        {
            case EDailyQuestWnd.DAILY_QUEST:
            this.mToggleDailyQuest.value = true;
            this.InitDailyQuest();
            break;
            case EDailyQuestWnd.ACHIEVEMENT:
            this.mToggleAchievement.value = true;
            this.InitAchievement();
            break;
        }
        // Chest buttons are refreshed on every rebuild whichever tab is shown, so a claim on
        // either tab updates them.
        this.InitDailyChest(this.mButtonChest1);
        this.InitDailyChest(this.mButtonChest2);
        this.InitDailyChest(this.mButtonChest3);
    }

    private void InitDailyQuest()
    {
        NGUITools.SetActive(this.mDailyQuest.gameObject, true);
        NGUITools.SetActive(this.mAchievement.gameObject, false);
        UIGrid itemGrid = this.mDailyQuest.GetComponent<UIGrid>("Scroll View/ItemGrid");
        Transform itemControl = this.mDailyQuest.Find("Scroll View/ItemGrid/ItemControl");
        UILabel labelActivity = this.mDailyQuest.GetComponent<UILabel>("SliderActivity/LabelActivity");
        UISlider sliderActivity = this.mDailyQuest.GetComponent<UISlider>("SliderActivity");
        // The template is hidden; each clone is activated explicitly after AddChild.
        NGUITools.SetActive(itemControl.gameObject, false);
        
        // Removes rows from an earlier build so that repeated InitType calls do not stack
        // duplicates.
        foreach (Transform child in itemGrid.GetChildList())
            NGUITools.Destroy(child.gameObject);
        
        // On null the list stays empty and the activity label and slider keep their old values.
        DailyQuestData dailyQuestData = Singleton<PlayerDataManager>.Instance.RequestDailyQuestData();
        if (dailyQuestData == null)
            return;
        
        DailyTypeData dailyTypeData = Singleton<PlayerDataManager>.Instance.Data.DailyTypeData;
        // Activity is shown against a fixed maximum of 100; for example, 45 gives "45/100" and a
        // slider value of 0.45.
        labelActivity.text = string.Format(Localization.Get("活跃度: {0}/{1}"), dailyQuestData.Activity, 100);
        sliderActivity.value = dailyQuestData.Activity / 100f;
        foreach (TaskDaily dailyBase in Singleton<TaskDailyManager>.Instance.GetAllItem())
        {
            GameObject itemGameObject = NGUITools.AddChild(itemGrid.gameObject, itemControl.gameObject);
            NGUITools.SetActive(itemGameObject, true);
            itemGameObject.SetUserData<TaskDaily>(dailyBase);
            // Progress is stored per task type, so every task of one type shares a count; with no
            // entry the count is 0.
            DailyTypeItemData dailyTypeItemData = dailyTypeData.List.Find(x => x.Type == dailyBase.Type);
            // The claim record is looked up by task ID, not by type.
            DailyQuestItemData dailyQuestItemData = dailyQuestData.List.Find(x => x.ID == dailyBase.ID);
            UILabel labelName = itemGameObject.transform.GetComponent<UILabel>("LabelName");
            UILabel labelCount = itemGameObject.transform.GetComponent<UILabel>("LabelCount");
            Transform buttonReceive = itemGameObject.transform.Find("ButtonReceiveDailyQuest");
            Transform labelDone = itemGameObject.transform.Find("LabelDone");
            Transform labelUnDone = itemGameObject.transform.Find("LabelUnDone");
            UIGrid rewardGrid = itemGameObject.transform.GetComponent<UIGrid>("ItemGrid");
            Transform rewardControl = itemGameObject.transform.Find("ItemGrid/ItemControl");
            NGUITools.SetActive(rewardControl.gameObject, false);
            int finishCount = dailyTypeItemData != null ? dailyTypeItemData.Count : 0;
            // The localized description template is filled with the target, and then two fixed
            // substrings are swapped for replacements.
            labelName.text = string.Format(Localization.Get(Singleton<TaskTypeManager>.Instance.GetItem(dailyBase.Type).Desc), dailyBase.Target).Replace("警车", "敌车").Replace("警方单位", "敌方单位");
            labelCount.text = string.Format("{0}/{1}", finishCount, dailyBase.Target);
            // Claimed rows move to the end. Claimable rows move to the front further down.
            // Unfinished rows stay in table order between them.
            if (dailyQuestItemData != null && dailyQuestItemData.Receive == 1)
            {
                itemGameObject.transform.SetAsLastSibling();
                NGUITools.SetActive(buttonReceive.gameObject, false);
                NGUITools.SetActive(labelDone.gameObject, true);
                NGUITools.SetActive(labelUnDone.gameObject, false);
            }
            else if (finishCount < dailyBase.Target)
            {
                NGUITools.SetActive(buttonReceive.gameObject, false);
                NGUITools.SetActive(labelDone.gameObject, false);
                NGUITools.SetActive(labelUnDone.gameObject, true);
            }
            else
            {
                itemGameObject.transform.SetAsFirstSibling();
                NGUITools.SetActive(buttonReceive.gameObject, true);
                NGUITools.SetActive(labelDone.gameObject, false);
                NGUITools.SetActive(labelUnDone.gameObject, false);
            }
            RewardBase reward = Singleton<RewardBaseManager>.Instance.GetItem(dailyBase.RewardItem);
            // Only tasks whose reward ID resolves get reward icons; others show an empty reward
            // grid.
            if (reward != null)
                UIHelper.AddRewardItems(reward, rewardGrid, rewardControl, false);
        }
        // Reposition lays the rows out in the sibling order set inside the loop.
        itemGrid.Reposition();
    }

    private void InitAchievement()
    {
        NGUITools.SetActive(this.mDailyQuest.gameObject, false);
        NGUITools.SetActive(this.mAchievement.gameObject, true);
        UIGrid itemGrid = this.mAchievement.GetComponent<UIGrid>("Scroll View/ItemGrid");
        Transform itemControl = this.mAchievement.Find("Scroll View/ItemGrid/ItemControl");
        NGUITools.SetActive(itemControl.gameObject, false);
        
        foreach (Transform child in itemGrid.GetChildList())
            NGUITools.Destroy(child.gameObject);
        
        DailyTypeData dailyTypeData = Singleton<PlayerDataManager>.Instance.Data.DailyTypeData;
        AchievementData achievementData = Singleton<PlayerDataManager>.Instance.Data.AchievementData;
        foreach (TaskAchieve achieveBase in Singleton<TaskAchieveManager>.Instance.GetAllItem())
        {
            GameObject itemGameObject = NGUITools.AddChild(itemGrid.gameObject, itemControl.gameObject);
            NGUITools.SetActive(itemGameObject, true);
            itemGameObject.SetUserData<TaskAchieve>(achieveBase);
            // Achievements read the same per-type counts as daily quests, but their claim records
            // come from AchievementData.
            DailyTypeItemData dailyTypeItemData = dailyTypeData.List.Find(x => x.Type == achieveBase.Type);
            DailyQuestItemData dailyQuestItemData = achievementData.List.Find(x => x.ID == achieveBase.Id);
            UILabel labelName = itemGameObject.transform.GetComponent<UILabel>("LabelName");
            UILabel labelCount = itemGameObject.transform.GetComponent<UILabel>("LabelCount");
            Transform buttonReceive = itemGameObject.transform.Find("ButtonReceiveAchievement");
            Transform labelDone = itemGameObject.transform.Find("LabelDone");
            Transform labelUnDone = itemGameObject.transform.Find("LabelUnDone");
            // The achievement reward is set only as a gem amount on the row's embedded
            // ItemControl, not through AddRewardItems.
            itemGameObject.transform.GetComponent<ItemControl>("ItemGrid/ItemControl").Gem = achieveBase.RewardDiamond;
            
            int finishCount = dailyTypeItemData != null ? dailyTypeItemData.Count : 0;
            labelName.text = string.Format(Localization.Get(Singleton<TaskTypeManager>.Instance.GetItem(achieveBase.Type).Desc), achieveBase.Target).Replace("警车", "敌车").Replace("警方单位", "敌方单位");
            labelCount.text = string.Format("{0}/{1}", finishCount, achieveBase.Target);
            if (dailyQuestItemData != null && dailyQuestItemData.Receive == 1)
            {
                itemGameObject.transform.SetAsLastSibling();
                NGUITools.SetActive(buttonReceive.gameObject, false);
                NGUITools.SetActive(labelDone.gameObject, true);
                NGUITools.SetActive(labelUnDone.gameObject, false);
            }
            else if (finishCount < achieveBase.Target)
            {
                NGUITools.SetActive(buttonReceive.gameObject, false);
                NGUITools.SetActive(labelDone.gameObject, false);
                NGUITools.SetActive(labelUnDone.gameObject, true);
            }
            else
            {
                itemGameObject.transform.SetAsFirstSibling();
                NGUITools.SetActive(buttonReceive.gameObject, true);
                NGUITools.SetActive(labelDone.gameObject, false);
                NGUITools.SetActive(labelUnDone.gameObject, false);
            }
        }
        itemGrid.Reposition();
    }

    private void OnToggleDailyQuest(GameObject sender)
    {
        this.mType = EDailyQuestWnd.DAILY_QUEST;
        this.InitType();
    }

    private void OnToggleAchievement(GameObject sender)
    {
        this.mType = EDailyQuestWnd.ACHIEVEMENT;
        this.InitType();
    }

    private void OnClickButtonReceiveDailyQuest(GameObject sender)
    {
        // The button's parent is the row clone that got its TaskDaily in InitDailyQuest; a null
        // result means a click from elsewhere, which is ignored.
        TaskDaily userData = sender.transform.parent.gameObject.GetUserData<TaskDaily>();
        if (userData == null)
            return;
        // On a false result an error message is shown and the list is not rebuilt.
        if (!Singleton<PlayerDataManager>.Instance.RequestReceiveDailyQuest(userData.ID))
        {
            Window<MessageWnd>.Open().SetMessage("错误", "数据异常", EMessageStyle.OK);
            return;
        }
        this.InitType();
    }

    private void OnClickButtonReceiveDailyQuestChest(GameObject sender)
    {
        TaskActive taskActive = Singleton<TaskActiveManager>.Instance.GetItem(int.Parse(sender.name));
        // Short-circuit order means the request is sent only after the table row exists and
        // activity meets its threshold; otherwise the click silently does nothing.
        if (taskActive == null || Singleton<PlayerDataManager>.Instance.Data.DailyQuestData.Activity < taskActive.Active || !Singleton<PlayerDataManager>.Instance.RequestReceiveDailyQuestChest(taskActive.Id))
            return;
        this.InitType();
    }

    private void OnClickButtonReceiveAchievement(GameObject sender)
    {
        TaskAchieve userData = sender.transform.parent.gameObject.GetUserData<TaskAchieve>();
        if (userData != null)
        {
            if (Singleton<PlayerDataManager>.Instance.RequestReceiveAchievement(userData.Id))
                this.InitType();
            else
                Window<MessageWnd>.Open().SetMessage("错误", "数据异常", EMessageStyle.OK);
        }
    }

    /// <summary>
    /// Three states. Example with Active 60: activity 45 disables the button and hides Hight.
    /// Activity 70 with no ChestList entry enables it and shows Hight. Once ChestList holds the ID,
    /// the button is hidden altogether.
    /// </summary>
    private void InitDailyChest(UIButton button)
    {
        TaskActive dailyChestBase = Singleton<TaskActiveManager>.Instance.GetItem(int.Parse(button.name));
        if (dailyChestBase == null)
            return;

        Transform hight = button.transform.Find("Hight");
        if (Singleton<PlayerDataManager>.Instance.Data.DailyQuestData.Activity < dailyChestBase.Active)
        {
            button.isEnabled = false;
            NGUITools.SetActive(hight.gameObject, false);
        }
        else if (!Singleton<PlayerDataManager>.Instance.Data.DailyQuestData.ChestList.Exists(x => x.ID == dailyChestBase.Id))
        {
            button.isEnabled = true;
            NGUITools.SetActive(hight.gameObject, true);
        }
        else
            NGUITools.SetActive(button.gameObject, false);
    }
}
