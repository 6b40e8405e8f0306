/*
 * Drives the main menu window. It shows highlight sprites on the sign-in, daily quest and package
 * buttons when something is waiting to be claimed or used. It sends button clicks to other windows
 * or scenes, and calls into the Android activity for the rank button and the Escape key. Child
 * windows open after this window is hidden, with HandleReopen passed as their callback, so that
 * InitHight can recompute the highlights. While the window exists, Update also keeps the local
 * player's car accelerating and rewrites two button label texts.
 */
using UnityEngine;
using System;

public class InGameMainWnd : BaseWindow
{
    /// <summary>
    /// Highlight sprites found in Awake; InitHight dereferences all three, so they must be assigned
    /// before its first call.
    /// </summary>
    Transform mHightFirstCharge;
    Transform mHightDailyQuest;
    Transform mHightPackage;

    /// <summary>
    /// Filled lazily by Update and stays null while UnitManager has no local player.
    /// </summary>
    LocalPlayer mPlayer;

    public override bool ResourcesWnd
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Passed as the callback to every child window opened below; reruns InitHight so the
    /// highlights reflect anything claimed or used there.
    /// </summary>
    public override void HandleReopen()
    {
        base.HandleReopen();

        InitHight();
    }

    void Awake()
    {
        mHightFirstCharge = transform.Find("AnchorTopLeft/ButtonSignin/SpriteHight");
        mHightDailyQuest = transform.Find("AnchorBottomRight/ButtonDailyQuest/SpriteHight");
        mHightPackage = transform.Find("AnchorBottomRight/ButtonPackage/SpriteHight");

        // Runs only after the three Find calls, since InitHight uses all three transforms.
        InitHight();

        // Only the first child named ButtonRank is handled. The activity's setMG result decides
        // whether it is shown, and when shown its second child is rotated to -90 degrees about z.
        Transform[] transforms = GetComponentsInChildren<Transform>();
        for (int i = 0; i < transforms.Length; i++)
        {
            if (transforms[i].name == "ButtonRank")
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                bool showRank = jc.GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("setMG");
                transforms[i].gameObject.SetActive(showRank);
                if (showRank)
                {
                    transforms[i].GetChild(1).localEulerAngles = new Vector3(0, 0, -90);
                }
                break;
            }
        }
    }

    void Update()
    {
        // Each Escape press is forwarded to the Android activity's gb method.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call("gb");
        }

        // On the frame the player is first found the method returns early, so car input starts on
        // the following frame.
        if (mPlayer == null)
        {
            mPlayer = Singleton<UnitManager>.Instance.LocalPlayer;
            return;
        }

        // Every frame forces full accelerator and zero brake on the local player's car.
        mPlayer.CarController.SetAccel(1);
        mPlayer.CarController.SetBrake(0);

        // Labels are scanned in child order, and the first label already holding either
        // replacement text ends the scan, so labels after it are left unchanged. Before that
        // point, a text containing the rank phrase or the first-charge phrase is replaced
        // outright.
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            if (!labels[i].text.Contains("更多游戏") && !labels[i].text.Contains("每日礼包"))
            {
                if (labels[i].text.Contains("排行榜"))
                {
                    labels[i].text = "更多游戏";
                }
                else if (labels[i].text.Contains("首充"))
                {
                    labels[i].text = "每日礼包";
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Computes three highlight states. The sign-in one is set first; if RequestDailyQuestData
    /// returns null the method stops there, leaving the daily quest and package highlights as they
    /// were.
    /// </summary>
    void InitHight()
    {
        // Shown when the last sign-in date differs from today's local date.
        NGUITools.SetActive(mHightFirstCharge.gameObject, Singleton<PlayerDataManager>.Instance.LastSigninTime.Date != DateTime.Now.Date);
        bool dailyQuestFlag = false;

        DailyQuestData dailyQuestEntityData = Singleton<PlayerDataManager>.Instance.RequestDailyQuestData();
        if (dailyQuestEntityData == null)
        {
            return;
        }
        DailyTypeData dailyCount = Singleton<PlayerDataManager>.Instance.Data.DailyTypeData;

        TaskDaily[] datas = Singleton<TaskDailyManager>.Instance.GetAllItem();
        // A daily task counts when it is not yet received (Receive != 1) and its type's progress
        // meets the target. For example, type count 3 with Target 3 and no received record gives a
        // highlight; a type with no progress record counts as 0.
        for (int i = 0; i < datas.Length; i++)
        {
            TaskDaily dailyBase = datas[i];
            DailyTypeItemData typeEntity = dailyCount.List.Find(x => x.Type == dailyBase.Type);
            DailyQuestItemData itemEntity = dailyQuestEntityData.List.Find(x => x.ID == dailyBase.ID);
            int finishCount = typeEntity != null ? typeEntity.Count : 0;
            if (itemEntity == null || itemEntity.Receive != 1)
            {
                if (finishCount >= dailyBase.Target)
                {
                    dailyQuestFlag = true;
                    break;
                }
            }
        }

        // An activity chest counts when current activity reaches its threshold and its ID is not
        // yet in ChestList.
        TaskActive[] activeDatas = Singleton<TaskActiveManager>.Instance.GetAllItem();
        for (int i = 0; i < activeDatas.Length; i++)
        {
            TaskActive dailyActiveBase = activeDatas[i];
            if (Singleton<PlayerDataManager>.Instance.Data.DailyQuestData.Activity >= dailyActiveBase.Active && !Singleton<PlayerDataManager>.Instance.Data.DailyQuestData.ChestList.Exists(x => x.ID == dailyActiveBase.Id))
            {
                dailyQuestFlag = true;
                break;
            }
        }

        AchievementData achievementEntityData = Singleton<PlayerDataManager>.Instance.Data.AchievementData;
        TaskAchieve[] achieveDatas = Singleton<TaskAchieveManager>.Instance.GetAllItem();
        // Achievements reuse the per-type counts from DailyTypeData, but take their receive state
        // from AchievementData.
        for (int i = 0; i < achieveDatas.Length; i++)
        {
            TaskAchieve achieveBase = achieveDatas[i];
            DailyTypeItemData typeEntity = dailyCount.List.Find(x => x.Type == achieveBase.Type);
            DailyQuestItemData itemEntity = achievementEntityData.List.Find(x => x.ID == achieveBase.Id);
            int finishCount = typeEntity != null ? typeEntity.Count : 0;
            if (itemEntity == null || itemEntity.Receive != 1)
            {
                if (finishCount >= achieveBase.Target)
                {
                    dailyQuestFlag = true;
                    break;
                }
            }
        }

        NGUITools.SetActive(mHightDailyQuest.gameObject, dailyQuestFlag);
        bool packageFlag = false;
        // Any package item whose ItemBase type is 4, 5 or 6 lights the package button; items with
        // no ItemBase entry are skipped. PackageWnd gives these same types a use button.
        foreach (var item in Singleton<PlayerDataManager>.Instance.Data.Package.List)
        {
            ItemBase itembase = Singleton<ItemBaseManager>.Instance.GetItem(item.ID);
            if (itembase != null)
            {
                if (itembase.Type == 4 || itembase.Type == 5 || itembase.Type == 6)
                {
                    packageFlag = true;
                    break;
                }
            }
        }
        NGUITools.SetActive(mHightPackage.gameObject, packageFlag);
    }

    void OnClickButtonEndless(GameObject sender)
    {
        // Endless mode needs quest 1 in the completed list; otherwise a message box opens and this
        // window stays as it is.
        if (!Singleton<PlayerDataManager>.Instance.Data.Quest.Contains(1))
        {
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), "通关 [FF0000]任务1[-] 解锁挑战模式", EMessageStyle.OK);
            return;
        }
        // Unlike the other window buttons this closes rather than hides the window, and passes no
        // reopen callback.
        Window<InGameMainWnd>.Close();
        Window<FightMainWnd>.Open();
    }

    void OnClickButtonSetup(GameObject sender)
    {
        Window<InGameMainWnd>.Hide();
        Window<SetupWnd>.Open(HandleReopen);
    }

    void OnClickButtonGarage(GameObject sender)
    {
        // Scene buttons load a fixed scene directly, without hiding or closing this window.
        LoadingHelper.LoadScene((int)EFixedSceneID.CARS);
    }

    void OnClickButtonChest(GameObject sender)
    {
        LoadingHelper.LoadScene((int)EFixedSceneID.CHEST);
    }

    void OnClickButtonQuest(GameObject sender)
    {
        Window<InGameMainWnd>.Hide();
        Window<QuestWnd>.Open(HandleReopen);
    }

    void OnClickButtonRank(GameObject sender)
    {
        // Calls the activity's mg method and ignores any result.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("mg");
    }

    void OnClickButtonFirstCharge(GameObject sender)
    {
        Window<InGameMainWnd>.Hide();
        Window<FirstChargeWnd>.Open(HandleReopen);
    }

    void OnClickButtonSignin(GameObject sender)
    {
        Window<InGameMainWnd>.Hide();
        Window<SigninWnd>.Open(HandleReopen);
    }

    void OnClickButtonPackage(GameObject sender)
    {
        Window<InGameMainWnd>.Hide();
        Window<PackageWnd>.Open(HandleReopen);
    }

    void OnClickButtonShop(GameObject sender)
    {
        Window<InGameMainWnd>.Hide();
        Window<ShopWnd>.Open(HandleReopen).Bind(EShopWnd.ITEM);
    }

    void OnClickButtonDailyQuest(GameObject sender)
    {
        Window<InGameMainWnd>.Hide();
        Window<DailyQuestWnd>.Open(HandleReopen).Bind(EDailyQuestWnd.DAILY_QUEST);
    }
}
