/*
 * Runs the end-of-round result window. Awake caches widgets by hierarchy path. The Start coroutine
 * then stops the local car, zooms the camera and sets its grayscale, slows time, and fills in the
 * quest or endless result, the gold breakdown and the ad-reward or cooldown controls. Click
 * handlers either close the window and load a scene, or grant random gold through FightRewardWnd
 * and re-show this window from its callback. Time.timeScale is shared global state: Start eases it
 * to 0.2, the reward flow sets it to 1 and back to 0.2, and OnDestroy resets it to 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Client.Table;

public class FightLoseWnd : BaseWindow
{
    int advCBPlayerCount = 2;
    int advVunglePlayerCount = 4;
    int advAcolonyPlayerCount = 6;
    int advAdmobPlayerCount = 8;
    private int advUnityPlayCount;
    public static int AdvCount = 1;
    /// <summary>
    /// Set from outside before the window opens; Start reads it to pick the death message. Only 0
    /// to 3 are handled, and any other value leaves mLabelDead's text as it was.
    /// </summary>
    public static int StateDead;
    private LocalPlayer mPlayer;
    private UILabel mLabelFraction;
    private UILabel mLabelTop;
    private UILabel mLabelDead;
    private UILabel mLabelMovieTime;
    private UILabel mLabelGetMovieGold;
    private UILabel mLabelStar;
    private UILabel mLabelStarGold;
    private UILabel mLabelAddGold;
    private UILabel mLabelQuestGold;
    private UILabel mLabelAllGold;
    private UILabel mLabelResult;
    private Transform mButtonChest;
    private Transform mButtonMovie;
    private Transform mButtonReward;
    private Transform mButtonAgain;
    private Transform mButtonRank;
    private Transform mButtonNextQuest;
    private Transform mLabelTopHight;
    private UIGrid mItemGrid;
    private Transform mItemBox;

    public override bool ResourcesWnd
    {

        get { return true; }

    }



    /// <summary>
    /// Reads the gem amount from the first settings item and asks PlayerDataManager to grant it.
    /// The widgets change only when that request returns true: the movie button is swapped for the
    /// result label, chest affordability is re-checked, a confirmation box opens, and the label
    /// counts up from 0 to gem over 0.5 s.
    /// </summary>
    public void BindMovieDone()
    {

        var gem = Singleton<SettingManager>.Instance.GetAllItem()[0].AdvGem;
        if (Singleton<PlayerDataManager>.Instance.RequestRewardMovie(gem))
        {
            NGUITools.SetActive(mLabelGetMovieGold.gameObject, true);
            NGUITools.SetActive(mButtonMovie.gameObject, false);

            // The chest button is visible only if gold covers the chest price, for example Gold
            // 120 with ChestOne 100 shows it.
            NGUITools.SetActive(mButtonChest.gameObject, Singleton<PlayerDataManager>.Instance.Data.Gold >= Singleton<SettingManager>.Instance.GetAllItem()[0].ChestOne);
            Window<MessageWnd>.Open().SetMessage(Localization.Get("领取成功"), string.Format(Localization.Get("恭喜你成功领取了 [8DEEEE]{0}钻石[-]"), gem), EMessageStyle.OK);
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", gem, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", new Action<object>((value) =>
            {
                // iTween hands over a boxed float, so it is unboxed as float and then truncated,
                // so 12.7 displays as 12.
                var v = (int)(float)value;
                mLabelGetMovieGold.text = string.Format(Localization.Get("恭喜你成功领取了 [8DEEEE]{0}钻石[-]"), v);

            })));
        }
    }




    /// <summary>
    /// Hides both the reward and movie buttons and shows the remaining cooldown measured from
    /// AdsTime instead.
    /// </summary>
    public void BindMovieError()
    {
        NGUITools.SetActive(mButtonReward.gameObject, false);
        NGUITools.SetActive(mButtonMovie.gameObject, false);
        NGUITools.SetActive(mLabelMovieTime.gameObject, true);
        // Duration() makes the span absolute, so an AdsTime later than now still yields a positive
        // elapsed time.
        var time = DateTime.Now.Subtract(Singleton<PlayerDataManager>.Instance.AdsTime).Duration();
        // The cooldown is 5 h = 18000 s; for example, 3600 s elapsed leaves 14400, shown as "04 :
        // 00 : 00".
        var leftTime = (int)(5 * 60 * 60 - time.TotalSeconds);
        mLabelMovieTime.text = string.Format("{0:D2} : {1:D2} : {2:D2}",
            leftTime / 3600, (leftTime / 60) % 60, leftTime % 60);



    }

    /// <summary>
    /// Each path must match the prefab hierarchy. Most widgets sit under AlphaPanel, but LabelDead
    /// is looked up directly under AnchorTop.
    /// </summary>
    void Awake()
    {
        mLabelFraction = transform.GetComponent<UILabel>("AlphaPanel/AnchorTop/LabelFraction");
        mLabelTop = transform.GetComponent<UILabel>("AlphaPanel/AnchorTop/LabelTop");
        mLabelDead = transform.GetComponent<UILabel>("AnchorTop/LabelDead");
        mLabelMovieTime = transform.GetComponent<UILabel>("AlphaPanel/AnchorCenter/LabelMovieTime");
        mLabelGetMovieGold = transform.GetComponent<UILabel>("AlphaPanel/AnchorCenter/LabelGetMovieGold");
        mLabelStar = transform.GetComponent<UILabel>("AlphaPanel/AnchorCenter/LabelStarGold/LabelStar");
        mLabelStarGold = transform.GetComponent<UILabel>("AlphaPanel/AnchorCenter/LabelStarGold");
        mLabelAddGold = transform.GetComponent<UILabel>("AlphaPanel/AnchorCenter/LabelAddGold");
        mLabelQuestGold = transform.GetComponent<UILabel>("AlphaPanel/AnchorCenter/LabelQuestGold");
        mLabelAllGold = transform.GetComponent<UILabel>("AlphaPanel/AnchorCenter/LabelAllGold");
        mLabelResult = transform.GetComponent<UILabel>("AlphaPanel/AnchorTop/LabelResult");
        mButtonChest = transform.Find("AlphaPanel/AnchorCenter/ButtonChest");
        mButtonMovie = transform.Find("AlphaPanel/AnchorCenter/ButtonMovie");
        mButtonReward = transform.Find("AlphaPanel/AnchorCenter/ButtonReward");
        mButtonAgain = transform.Find("AlphaPanel/AnchorBottom/ButtonAgain");
        mButtonRank = transform.Find("AlphaPanel/AnchorBottom/ButtonRank");
        mButtonNextQuest = transform.Find("AlphaPanel/AnchorBottom/ButtonNextQuest");
        mLabelTopHight = transform.Find("AlphaPanel/AnchorTop/LabelTop/LabelTopHight");
        mItemGrid = transform.GetComponent<UIGrid>("AlphaPanel/ItemGrid");
        mItemBox = transform.Find("AlphaPanel/ItemGrid/ItemControl");
        // ItemControl is hidden here and later passed to UIHelper.AddRewardItems together with the
        // grid.
        NGUITools.SetActive(mItemBox.gameObject, false);
    }


    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, and each WaitForFixedUpdate spreads the
    /// setup over separate physics steps.
    /// </summary>
    IEnumerator Start()
    {
        mPlayer = Singleton<UnitManager>.Instance.LocalPlayer;
        if (mPlayer != null && mPlayer.UnitInfo != null && mPlayer.Rigidbody != null)
        {
            // Raising the drag makes the car coast to a stop behind the result screen.
            mPlayer.Rigidbody.drag = 2;
        }


        switch (StateDead)
        {
            case 0:
                mLabelDead.text = string.Format("{0}{1}", Localization.Get("您被捕了!"), Localization.Get("你应该还能获得更高的分数"));
                break;
            case 1:
                mLabelDead.text = string.Format("{0}{1}", Localization.Get("爆炸!"), Localization.Get("你应该还能获得更高的分数"));
                break;
            case 2:
                mLabelDead.text = string.Format("{0}{1}", Localization.Get("落水!"), Localization.Get("你应该还能获得更高的分数"));
                break;
            case 3:
                mLabelDead.text = Localization.Get("任务完成!");
                break;
        }

        yield return new WaitForFixedUpdate();


        // The camera is found by the object name "CameraControl".
        var camera = GameObject.Find("CameraControl").GetComponent<Camera>();
        if (camera != null)
        {
            // Grayscale is turned off only when a quest earned money. It is on after a failed
            // quest and in endless mode, where QuestLevel.Instance is null.
            if (QuestLevel.Instance != null && QuestLevel.Instance.QuestMoney > 0)
            {
                camera.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = false;
            }
            else
            {
                camera.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = true;
            }

            // Zooms the field of view to 15 over 1 s. ignoretimescale keeps the zoom at real speed
            // while time is being slowed below.
            iTween.ValueTo(gameObject, iTween.Hash("from", camera.fieldOfView, "to", 15, "time", 1, "easetype", iTween.EaseType.easeOutQuad, "onupdate", new Action<object>((value) =>
            {
                camera.fieldOfView = (float)value;
            }), "ignoretimescale", true));
        }

        yield return new WaitForFixedUpdate();

        // After a 2 s delay, eases timeScale from 1 to 0.2 over 1 s. ignoretimescale stops the
        // tween from slowing itself down.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0.2, "time", 1, "delay", 2, "onupdate", new Action<object>((value) =>
        {
            Time.timeScale = (float)value;
        }), "ignoretimescale", true));

        yield return new WaitForFixedUpdate();

        // QuestLevel.Instance being non-null marks a quest round; otherwise the endless score and
        // best score are shown.
        if (QuestLevel.Instance != null)
        {
            NGUITools.SetActive(mLabelTop.gameObject, false);
            NGUITools.SetActive(mLabelResult.gameObject, true);
            mLabelFraction.text = string.Empty;
            // A quest with no money counts as failed, and only the retry button is offered.
            if (QuestLevel.Instance.QuestMoney <= 0)
            {
                mLabelResult.text = Localization.Get("任务失败");
                NGUITools.SetActive(mButtonRank.gameObject, false);
                NGUITools.SetActive(mButtonAgain.gameObject, true);
                NGUITools.SetActive(mButtonNextQuest.gameObject, false);
            }
            else
            {
                mLabelResult.text = Localization.Get("任务完成");
                // If PlayerDataManager still has a current quest, the next-quest button is
                // offered; otherwise the rank button is.
                if (Singleton<PlayerDataManager>.Instance.CurrentQuest() != null)
                {
                    NGUITools.SetActive(mButtonRank.gameObject, false);
                    NGUITools.SetActive(mButtonAgain.gameObject, false);
                    NGUITools.SetActive(mButtonNextQuest.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(mButtonRank.gameObject, true);
                    NGUITools.SetActive(mButtonAgain.gameObject, false);
                    NGUITools.SetActive(mButtonNextQuest.gameObject, false);
                }
                // The reward items come from the quest's RewardId.
                UIHelper.AddRewardItems(Singleton<RewardBaseManager>.Instance.GetItem(QuestLevel.Instance.CurrentQuest.RewardId), mItemGrid, mItemBox, true);
            }
            
        }
        else
        {
            NGUITools.SetActive(mButtonRank.gameObject, true);
            NGUITools.SetActive(mButtonAgain.gameObject, false);
            NGUITools.SetActive(mButtonNextQuest.gameObject, false);
            NGUITools.SetActive(mLabelTop.gameObject, true);
            NGUITools.SetActive(mLabelResult.gameObject, false);
            mLabelFraction.text = GameLevel.Instance.Fraction.ToString();
            mLabelTop.text = Singleton<PlayerDataManager>.Instance.Data.Top.ToString();
            // The high-score marker shows when this round's Fraction equals the stored Top.
            NGUITools.SetActive(mLabelTopHight.gameObject, GameLevel.Instance.Fraction == Singleton<PlayerDataManager>.Instance.Data.Top);
        }

        // DoubleGold doubles the level gold and the collected money, but not the quest money.
        var multiple = (GameLevel.DoubleGold ? 2 : 1);

        mLabelStar.text = GameLevel.Instance.Level.ToString();
        mLabelStarGold.text = (GameLevel.Instance.Level * 10 * multiple).ToString() + (GameLevel.DoubleGold ? Localization.Get("(双倍)") : string.Empty);
        mLabelAddGold.text = (GameLevel.Instance.Money * multiple).ToString() + (GameLevel.DoubleGold ? Localization.Get("(双倍)") : string.Empty);
        mLabelQuestGold.text = GameLevel.Instance.QuestMoney.ToString();
        // Example: Level 3, Money 50, DoubleGold on and QuestMoney 20 give a star label of 60, an
        // add label of 100 and a total of (30 + 50) * 2 + 20 = 180.
        var allGold = (
            GameLevel.Instance.Level * 10 +
            GameLevel.Instance.Money
            ) * multiple + GameLevel.Instance.QuestMoney;
        mLabelAllGold.text = allGold.ToString();
        yield return new WaitForFixedUpdate();
        var time = DateTime.Now.Subtract(Singleton<PlayerDataManager>.Instance.AdsTime).Duration();

        // 18000 s is the same 5 h cooldown used in BindMovieError; once it has passed, the reward
        // button is offered.
        if (time.TotalSeconds >= 18000)
        {
            NGUITools.SetActive(mButtonReward.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(mLabelMovieTime.gameObject, true);
            var adReady = false;


            if (adReady)
            {
                NGUITools.SetActive(mButtonMovie.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(mLabelMovieTime.gameObject, true);
                // Example: 4000 s elapsed leaves 14000 s, which is 3 h, 233 % 60 = 53 min and 20
                // s, shown as "03:53:20".
                var leftTime = (int)(5 * 60 * 60 - time.TotalSeconds);
                mLabelMovieTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                    leftTime / 3600, (leftTime / 60) % 60, leftTime % 60);
            }

            // Chest affordability is checked only in the cooldown branch.
            NGUITools.SetActive(mButtonChest.gameObject, Singleton<PlayerDataManager>.Instance.Data.Gold >= Singleton<SettingManager>.Instance.GetAllItem()[0].ChestOne);
        }
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Restores normal speed so the next scene does not stay slowed at 0.2 or below.
    /// </summary>
    void OnDestroy()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Zeroes the steering every frame so the player's car does not keep turning after the round
    /// ends.
    /// </summary>
    void Update()
    {
        if (mPlayer != null)
            mPlayer.CarController.SetSteer(0);
    }


    /// <summary>
    /// Returns to the MAIN scene.
    /// </summary>
    void OnClickButtonContinue(GameObject sender)
    {
        Window<FightLoseWnd>.Close();
        LoadingHelper.LoadScene((int)EFixedSceneID.MAIN);
    }

    /// <summary>
    /// Picks a random gold amount between AdvGold[0] and AdvGold[1] of the first settings item.
    /// Nothing happens if PlayerDataManager refuses the reward.
    /// </summary>
    void OnClickButtonReward(GameObject sender)
    {
        var gold = UnityEngine.Random.Range(Singleton<SettingManager>.Instance.GetAllItem()[0].AdvGold[0], Singleton<SettingManager>.Instance.GetAllItem()[0].AdvGold[1]);
        if (Singleton<PlayerDataManager>.Instance.RequestReward(gold))
        {
            // Time runs at normal speed while FightRewardWnd is open. Its close callback restores
            // 0.2, shows this window again and hides the reward button.
            Time.timeScale = 1f;
            Window<FightLoseWnd>.Hide();
            Window<FightRewardWnd>.Open(() =>
            {
                Time.timeScale = 0.2f;
                Window<FightLoseWnd>.Show();

                // The movie-gold label is reused here to count up the gold just granted, from 0 to
                // gold over 0.5 s.
                NGUITools.SetActive(mLabelGetMovieGold.gameObject, true);
                NGUITools.SetActive(mButtonReward.gameObject, false);

                NGUITools.SetActive(mButtonChest.gameObject, Singleton<PlayerDataManager>.Instance.Data.Gold >= Singleton<SettingManager>.Instance.GetAllItem()[0].ChestOne);
                iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", gold, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", new Action<object>((value) =>
                {
                    var v = (int)(float)value;
                    mLabelGetMovieGold.text = string.Format(Localization.Get("恭喜您成功领取 {0} 金币"), v);

                })));
            }).BindGold(gold);
        }       
    }

    void OnClickButtonMovie(GameObject sender)
    {
        // Gets the current Android activity through UnityPlayer and calls its Java method "flm",
        // passing this GameObject's name.
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("flm",this.gameObject.name);
    }



    public void ShowRewardedAd()
    {
        Debug.Log("ShowRewardedAd()---->");
    }

    /// <summary>
    /// Reloads the LEVEL scene for another attempt.
    /// </summary>
    void OnClickButtonAgain(GameObject sender)
    {
        Window<FightLoseWnd>.Close();
        LoadingHelper.LoadScene((int)EFixedSceneID.LEVEL);
    }



    /// <summary>
    /// Stores a handler on EndlessLevel before loading MAIN; the handler opens FightMainWnd.
    /// </summary>
    void OnClickButtonAgainEndless(GameObject sender)
    {
        Window<FightLoseWnd>.Close();
        EndlessLevel.StartHandler = () =>
        {
            Window<FightMainWnd>.Open();
        };
        LoadingHelper.LoadScene((int)EFixedSceneID.MAIN);
    }

    /// <summary>
    /// Closes the window and loads the CHEST scene.
    /// </summary>
    void OnClickButtonChest(GameObject sender)
    {
        Window<FightLoseWnd>.Close();
        LoadingHelper.LoadScene((int)EFixedSceneID.CHEST);
    }
}
