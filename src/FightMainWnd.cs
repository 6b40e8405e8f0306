/*
 * This is the in-race HUD and the driving input. It starts in a pre-launch layout, and the fire
 * button switches it to the fight layout through SetFire. Every frame, Update finds the local
 * player and turns the left, right and back flags into steer, throttle and brake on the car
 * controller. Touch press callbacks, the A and D keys, and BindBack all set those shared flags.
 * The item and car-skill buttons apply buffs and run cooldown sliders with iTween. When an item
 * runs out, SceneBuyItemWnd opens, and a confirmed purchase retries the same press.
 */
using System;
using UnityEngine;
using Client.Table;

public class FightMainWnd : BaseWindow
{
    /// <summary>
    /// Each child of this grid is a wanted-level icon, and BindLevel shows only the first `level`
    /// of them.
    /// </summary>
    private UIGrid mGridLevel;

    private UILabel mLabelFraction;

    private UILabel mLabelGold;

    private UILabel mLabelGem;

    private UILabel mLabelText;

    private UILabel mLabelDesc;

    private UILabel mLabelHP;

    private UILabel mLabelQuestText;

    private UISlider mSliderHP;

    private UILabel mLabelSpeed;

    private UILabel mLabelGear;

    /// <summary>
    /// Update fetches this from the player's "transmission" child, and it is read only to fill the
    /// gear label.
    /// </summary>
    private GearboxTransmission mGearbox;

    private UIButton mButtonLeft;

    private UIButton mButtonRight;

    private UIButton mButtonEveryplay;

    private UIButton mButtonClose;

    private Transform mAnchorTop;

    private Transform mAnchorTopLeft;

    private Transform mAnchorTopRight;

    private Transform mAnchorBottom;

    private Transform mAnchorTopBotton;

    private Transform mAnchorBottomLeftBotton;

    private Transform mAnchorBottomRightBotton;

    private Transform mAnchorBottomBotton;

    private LocalPlayer mPlayer;

    private ItemControl mButtonItem0;

    private ItemControl mButtonItem1;

    private ItemControl mButtonItem2;

    private ItemControl mButtonItem3;

    private ItemControl mButtonItemCar;

    private Transform mLabelWanted;

    /// <summary>
    /// These three flags are the input state that Update reads. Touch, the keys and BindBack set
    /// them, and OnDisable clears them.
    /// </summary>
    private bool mLeft;

    private bool mRight;

    private bool mBack;

    /// <summary>
    /// This holds the seconds the reverse input has been held. It is compared with mBackTime and
    /// reset to 0 when the input ends.
    /// </summary>
    private float mCurBack;

    /// <summary>
    /// This counts item button presses, so that the Android activity call in OnClickButtonItem runs
    /// only on the first one.
    /// </summary>
    private int usepropcount;

    /// <summary>
    /// This is how many seconds of reverse throttle the car gets before a held reverse turns into a
    /// full brake.
    /// </summary>
    private float mBackTime = 0.2f;

    public bool Back
    {
        get { return mBack; }
    }

    /// <summary>
    /// 绑定通缉等级
    /// </summary>
    /// <param name="level"></param>
    public void BindLevel(int level)
    {
        NGUITools.SetActive(mLabelWanted.gameObject, true);

        // Child i stays active only when level > i. With level 3 and five icons, icons 0 to 2
        // show, and level 0 hides them all while the wanted label stays visible.
        for (int i = 0; i < mGridLevel.transform.childCount; i++)
        {
            NGUITools.SetActive(mGridLevel.transform.GetChild(i).gameObject, level > i);
        }

        // Reposition lays the grid out again after the set of active icons changes.
        mGridLevel.Reposition();
    }

    public void BindFraction(int num)
    {
        mLabelFraction.text = num.ToString();
    }

    public void BindMoney(int num)
    {
        // The label shows the stored gold plus num without changing the stored value, e.g. 500
        // stored and num 40 shows 540.
        mLabelGold.text = (Singleton<PlayerDataManager>.Instance.Data.Gold + num).ToString();
    }

    public void BindBack(bool back)
    {
        // Update reads this flag every frame. While it is true, the car reverses for mBackTime and
        // then brakes.
        mBack = back;
    }

    public void BindText(string text)
    {
        mLabelText.text = text;

        // Every tweener on the label is reset and replayed, so each new text runs its animation
        // from the start even if the previous one had not finished.
        UITweener[] tweeners = mLabelText.GetComponents<UITweener>();
        foreach (UITweener tweener in tweeners)
        {
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }

    public void BindQuestText(string text)
    {
        mLabelQuestText.text = text;
    }

    public void BindHP(int min, int max)
    {
        mLabelHP.text = string.Format("{0}/{1}", min, max);
        // The slider fill is min over max as floats, e.g. 30 of 120 gives 0.25. A max of 0 gives
        // NaN or infinity rather than an exception.
        mSliderHP.value = (float)min / (float)max;
    }

    public override void UpdateResources(PlayerData data)
    {
        base.UpdateResources(data);
        // The gem label is refreshed here, on top of whatever the base class updates.
        mLabelGem.text = data.Gem.ToString();
    }

    public override void OnClickClose(GameObject sender)
    {
        // Closing this HUD always returns to InGameMainWnd.
        Window<FightMainWnd>.Close();
        Window<InGameMainWnd>.Open();
    }

    private void Awake()
    {
        // The four "...Botton" anchors hold the pre-launch controls and the other four hold the
        // fight HUD. SetFire switches between the two groups.
        mAnchorTop = transform.Find("AnchorTop");
        mAnchorTopLeft = transform.Find("AnchorTopLeft");
        mAnchorTopRight = transform.Find("AnchorTopRight");
        mAnchorBottom = transform.Find("AnchorBottom");
        mAnchorTopBotton = transform.Find("AnchorTopBotton");
        mAnchorBottomBotton = transform.Find("AnchorBottomBotton");
        mAnchorBottomLeftBotton = transform.Find("AnchorBottomLeftBotton");
        mAnchorBottomRightBotton = transform.Find("AnchorBottomRightBotton");

        // The widgets are looked up by child path, so these strings must match the prefab
        // hierarchy.
        mGridLevel = transform.GetComponent<UIGrid>("AnchorTop/GridLevel");
        mLabelFraction = transform.GetComponent<UILabel>("AnchorTopRight/LabelFraction");
        mLabelGold = transform.GetComponent<UILabel>("AnchorTopLeft/ButtonGold/LabelGold");
        mLabelGem = transform.GetComponent<UILabel>("AnchorTopLeft/ButtonRecharge/LabelGem");
        mLabelSpeed = transform.GetComponent<UILabel>("AnchorTopLeft/LabelSpeed");
        mLabelGear = transform.GetComponent<UILabel>("AnchorTopLeft/LabelGear");
        mLabelText = transform.GetComponent<UILabel>("AnchorTop/LabelText");
        mLabelDesc = transform.GetComponent<UILabel>("AnchorTopLeft/LabelDesc");
        mLabelHP = transform.GetComponent<UILabel>("AnchorTopLeft/SliderHP/LabelHP");
        mLabelQuestText = transform.GetComponent<UILabel>("AnchorTopBotton/LabelQuestText");
        mSliderHP = transform.GetComponent<UISlider>("AnchorTopLeft/SliderHP");
        mButtonLeft = transform.GetComponent<UIButton>("AnchorBottomLeft/ButtonLeft");
        mButtonRight = transform.GetComponent<UIButton>("AnchorBottomRight/ButtonRight");
        mButtonItem0 = transform.GetComponent<ItemControl>("AnchorBottom/ButtonItem0");
        mButtonItem1 = transform.GetComponent<ItemControl>("AnchorBottom/ButtonItem1");
        mButtonItem2 = transform.GetComponent<ItemControl>("AnchorBottom/ButtonItem2");
        mButtonItem3 = transform.GetComponent<ItemControl>("AnchorBottom/ButtonItem3");
        mButtonItemCar = transform.GetComponent<ItemControl>("AnchorTopRight/ButtonItemCar");
        mButtonEveryplay = transform.GetComponent<UIButton>("AnchorBottomBotton/ButtonEveryplay");
        mButtonClose = transform.GetComponent<UIButton>("AnchorBottomBotton/ButtonClose");
        mLabelWanted = transform.Find("AnchorTop/LabelWanted");

        // This starts the window in the pre-launch layout. The false branch of SetFire never reads
        // mPlayer, which is still null at this point.
        SetFire(false);

        // In a quest level, the score label, the Everyplay button and the close button are hidden.
        // Otherwise only the Everyplay button is hidden, and the close button is moved to (0, 80,
        // 0).
        if (QuestLevel.Instance != null)
        {
            NGUITools.SetActive(mLabelFraction.gameObject, false);
            NGUITools.SetActive(mButtonEveryplay.gameObject, false);
            NGUITools.SetActive(mButtonClose.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(mButtonEveryplay.gameObject, false);
            mButtonClose.transform.localPosition = new Vector3(0f, 80f, 0f);
            Debug.LogError("ccccccc++++");
        }

        // onPress reports true on press and false on release, so holding a side button keeps its
        // flag set.
        UIEventListener.Get(mButtonLeft.gameObject).onPress = OnClickButtonLeft;
        UIEventListener.Get(mButtonRight.gameObject).onPress = OnClickButtonRight;

        // Gold, gem and the item buttons are filled only when MainScript exists. Without it, they
        // keep their prefab state.
        if (MainScript.Instance != null)
        {
            mLabelGold.text = Singleton<PlayerDataManager>.Instance.Data.Gold.ToString();
            mLabelGem.text = Singleton<PlayerDataManager>.Instance.Data.Gem.ToString();

            InitItem();
        }
    }

    private void OnDisable()
    {
        // Input is cleared so that a re-enabled window does not keep steering, keep reversing or
        // resume an old reverse timer.
        mLeft = false;
        mRight = false;
        mBack = false;
        mCurBack = 0f;
    }

    private void Update()
    {
        // The local player is fetched lazily. On the frame it is found, Update only binds HP and
        // the gearbox and then returns, so driving input starts on the next frame.
        if (mPlayer == null)
        {
            mPlayer = Singleton<UnitManager>.Instance.LocalPlayer;
            if (mPlayer != null)
            {
                BindHP(mPlayer.GetCurrentHP(), mPlayer.GetMaxHP());
                mGearbox = mPlayer.Transform.Find("transmission").GetComponent<GearboxTransmission>();
            }
            return;
        }

        // No input is applied to a dead player.
        if (mPlayer.Dead)
        {
            return;
        }

        // Until a level exists and its timer is running, the car gets full throttle and all
        // steering and reverse input is ignored.
        if (GameLevel.Instance == null || !GameLevel.Instance.UpdateLevelTime)
        {
            mPlayer.CarController.SetAccel(1f);
            return;
        }

        if (MainScript.Instance != null && MainScript.Instance.ShowCarInfo)
        {
            // 2.23694 converts metres per second to miles per hour, e.g. velMag 20 gives 44.7,
            // which shows as "45 MPH".
            mLabelSpeed.text = (mPlayer.CarController.velMag * 2.23694f).ToString("0") + " MPH";

            // Gear index 0 is reverse and 1 is neutral. Higher indices are forward gears shifted
            // down by one, so currentGear 3 shows "Gear: 2".
            string gear;
            if (mGearbox.currentGear == 0)
            {
                gear = "R";
            }
            else if (mGearbox.currentGear == 1)
            {
                gear = "N";
            }
            else
            {
                gear = (mGearbox.currentGear - 1).ToString();
            }
            mLabelGear.text = "Gear: " + gear;
        }

        // The A and D keys set the same flags as the touch buttons, so keys and buttons can be
        // mixed.
        if (Input.GetKeyDown(KeyCode.A))
        {
            mLeft = true;
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            mLeft = false;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            mRight = true;
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            mRight = false;
        }

        // Steering is 0 when both sides or neither side are pressed.
        int steer = 0;
        if (mLeft && !mRight)
        {
            steer = -1;
        }
        else if (!mLeft && mRight)
        {
            steer = 1;
        }
        mPlayer.CarController.SetSteer(steer);

        //同时按下左右或倒车时，先倒车再刹车
        if ((mLeft && mRight) || mBack)
        {
            // The car reverses while the timer is at most mBackTime. With 0.2 s at 60 frames a
            // second, that is about 12 frames of accel -1. After that it gets accel 0 and full
            // brake for as long as the input is held.
            mCurBack += Time.deltaTime;
            if (mCurBack > mBackTime)
            {
                mPlayer.CarController.SetAccel(0f);
                mPlayer.CarController.SetBrake(1f);
            }
            else
            {
                mPlayer.CarController.SetAccel(-1f);
                mPlayer.CarController.SetBrake(0f);
            }
        }
        else
        {
            // Ending the reverse input resets the timer, so the next hold starts with reverse
            // again.
            mCurBack = 0f;
            mPlayer.CarController.SetAccel(1f);

            // Turning above velMag 15 applies a light 0.02 brake. Slower turns and straight
            // driving use no brake.
            if (mLeft || mRight)
            {
                if (mPlayer.CarController.velMag > 15f)
                {
                    mPlayer.CarController.SetBrake(0.02f);
                }
                else
                {
                    mPlayer.CarController.SetBrake(0f);
                }
            }
            else
            {
                mPlayer.CarController.SetBrake(0f);
            }
        }
    }

    private void SetFire(bool state)
    {
        // Launching needs a GameLevel and a player that Update has already found. It clears the
        // linear drag, sets the angular drag to 0.05 and tells the level that the fight has begun.
        if (state && GameLevel.Instance != null)
        {
            mPlayer.Rigidbody.drag = 0f;
            mPlayer.Rigidbody.angularDrag = 0.05f;
            GameLevel.Instance.OnFight();
        }

        // Endless mode sets its quest text only for the pre-launch layout.
        if (!state && EndlessLevel.Instance != null)
        {
            BindQuestText(Localization.Get("挑战最高分!加入排行榜!"));
        }

        // The pre-launch anchors show when state is false and the fight anchors show when it is
        // true, so each call leaves exactly one group visible.
        NGUITools.SetActive(mAnchorTopBotton.gameObject, !state);
        NGUITools.SetActive(mAnchorBottomBotton.gameObject, !state);
        NGUITools.SetActive(mAnchorBottomLeftBotton.gameObject, !state);
        NGUITools.SetActive(mAnchorBottomRightBotton.gameObject, !state);
        NGUITools.SetActive(mAnchorTop.gameObject, state);
        NGUITools.SetActive(mAnchorTopLeft.gameObject, state);
        NGUITools.SetActive(mAnchorTopRight.gameObject, state);
        NGUITools.SetActive(mAnchorBottom.gameObject, state);
    }

    /// <summary>
    /// 初始化道具
    /// </summary>
    private void InitItem()
    {
        // The car skill button takes the skill of the owned car whose ID equals the player's Role.
        // If no car matches, the button is left as it was.
        Item car = Singleton<PlayerDataManager>.Instance.Cars.FindItem(Singleton<PlayerDataManager>.Instance.Data.Role);
        if (car != null)
        {
            mButtonItemCar.SetSkillItem(car.ID, car.SkillLv);
        }

        Package package = Singleton<PlayerDataManager>.Instance.Package;

        // Slots 0 to 3 are tied to item IDs 3, 4, 5 and 6. A missing item sets its slot by ID with
        // count 0, and a found item uses its table entry and package count. This runs again after
        // each use to refresh the counts.
        Item item0 = package.FindItem(3);
        if (item0 == null)
        {
            mButtonItem0.SetItem(3, 0);
        }
        else
        {
            mButtonItem0.SetItem(Singleton<ItemBaseManager>.Instance.GetItem(item0.ID), item0.Num);
        }

        Item item1 = package.FindItem(4);
        if (item1 == null)
        {
            mButtonItem1.SetItem(4, 0);
        }
        else
        {
            mButtonItem1.SetItem(Singleton<ItemBaseManager>.Instance.GetItem(item1.ID), item1.Num);
        }

        Item item2 = package.FindItem(5);
        if (item2 == null)
        {
            mButtonItem2.SetItem(5, 0);
        }
        else
        {
            mButtonItem2.SetItem(Singleton<ItemBaseManager>.Instance.GetItem(item2.ID), item2.Num);
        }

        Item item3 = package.FindItem(6);
        if (item3 == null)
        {
            mButtonItem3.SetItem(6, 0);
        }
        else
        {
            mButtonItem3.SetItem(Singleton<ItemBaseManager>.Instance.GetItem(item3.ID), item3.Num);
        }
    }

    private void OnClickButtonLeft(GameObject sender, bool state)
    {
        mLeft = state;
    }

    private void OnClickButtonRight(GameObject sender, bool state)
    {
        mRight = state;
    }

    private void OnClickButtonPause(GameObject sender)
    {
        Window<FightPauseWnd>.Open();
    }

    private void OnClickButtonFire(GameObject sender)
    {
        // This calls the method named by the string on the current Android activity, then switches
        // to the fight layout.
        AndroidJavaObject _objActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        _objActivity.Call("cla");

        SetFire(true);
    }

    private void OnClickButtonItemCar(GameObject sender)
    {
        // The press ends with nothing changed if there is no ItemControl or skill, no owned car, a
        // running cooldown, or no skill or buff table entry.
        ItemControl itemControl = sender.GetComponent<ItemControl>();
        if (itemControl == null || itemControl.SkillBase == null)
        {
            return;
        }

        Item car = Singleton<PlayerDataManager>.Instance.Cars.FindItem(itemControl.ID);
        if (car == null)
        {
            return;
        }

        UISlider sliderCD = sender.transform.GetComponent<UISlider>("SliderCD");
        UILabel labelCD = sender.transform.GetComponent<UILabel>("SliderCD/LabelCD");
        Transform fx = sender.transform.Find("FX_UI");

        // A slider value above 0 means the cooldown tween from an earlier press is still running.
        if (sliderCD.value > 0f)
        {
            return;
        }

        Skill skill = Singleton<SkillManager>.Instance.GetItem(car.ID);
        if (skill == null)
        {
            return;
        }

        BuffBase buffBase = Singleton<BuffBaseManager>.Instance.GetItem(skill.BuffID);
        if (buffBase == null)
        {
            return;
        }

        // The FX stays hidden during the cooldown and is turned back on by the tween's oncomplete.
        NGUITools.SetActive(fx.gameObject, false);

        float cd = UIHelper.GetSkillCDTime(car.SkillLv, skill, buffBase);

        // The tween drives the value from 1 to 0 over cd seconds, and the label shows cd times the
        // value. For example, cd 8 at 0.5 shows "4", and the label goes blank when the value
        // reaches 0.
        iTween.ValueTo(sender.gameObject, iTween.Hash(
            "from", 1,
            "to", 0,
            "time", cd,
            "onupdate", new Action<object>(value =>
            {
                float percent = (float)value;
                sliderCD.value = percent;

                float left = cd * percent;
                if (left <= 0f)
                {
                    labelCD.text = string.Empty;
                }
                else
                {
                    labelCD.text = left.ToString("0");
                }
            }),
            "oncomplete", new Action<object>(value =>
            {
                NGUITools.SetActive(fx.gameObject, true);
            })));

        int effect = UIHelper.GetSkillEffect(car.SkillLv, skill, buffBase);

        // Fields are set on buffBase by effect kind before it goes to AddBuff. HP_CURRENT and DEAD
        // take the effect as Add. GOLD gets Time as cd times 1000 rounded up (cd 7.5 gives 7500)
        // and the effect as Multipy. GOD takes the effect as Time. All other kinds keep their
        // table values.
        switch (buffBase.AttribEffect)
        {
            case "HP_CURRENT":
            case "DEAD":
                buffBase.Add = effect;
                break;
            case "GOLD":
                buffBase.Time = Mathf.CeilToInt(cd * 1000f);
                buffBase.Multipy = effect;
                break;
            case "GOD":
                buffBase.Time = effect;
                break;
        }

        mPlayer.AddBuff(buffBase);

        // The popup is shown only when the player has a name box.
        if (mPlayer.UnitInfo.UnitNameBox != null)
        {
            mPlayer.UnitInfo.UnitNameBox.OnInfoPopup(UIHelper.GetSkillDesc(car.SkillLv, skill, buffBase), Color.green, 2f);
        }
    }

    private void OnClickButtonItem(GameObject sender)
    {
        // The Android call runs only on the first press. The counter goes up on every press before
        // any check, including retries from the buy window.
        if (usepropcount == 0)
        {
            AndroidJavaObject _objActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

            _objActivity.Call("upf");
        }
        usepropcount++;

        ItemControl itemControl = sender.GetComponent<ItemControl>();
        if (itemControl == null)
        {
            return;
        }

        UISlider sliderCD = sender.transform.GetComponent<UISlider>("SliderCD");
        UILabel labelCD = sender.transform.GetComponent<UILabel>("SliderCD/LabelCD");

        // This is the same cooldown check as on the car skill button.
        if (sliderCD.value > 0f)
        {
            return;
        }

        // On a successful use, the item's effect ID is applied as a buff, its description pops up,
        // the slots are refreshed and a 10 s cooldown starts.
        if (Singleton<PlayerDataManager>.Instance.RequestUseItem(itemControl.ID))
        {
            if (itemControl.ItemBase != null)
            {
                // The buff is added by effect ID even when no BuffBase entry exists. The lookup
                // below only feeds the popup.
                mPlayer.AddBuff(itemControl.ItemBase.Effect);

                BuffBase buffBase = Singleton<BuffBaseManager>.Instance.GetItem(itemControl.ItemBase.Effect);
                if (buffBase != null && mPlayer.UnitInfo.UnitNameBox != null)
                {
                    mPlayer.UnitInfo.UnitNameBox.OnInfoPopup(Localization.Get(buffBase.Desc), Color.green, 2f);
                }
            }

            InitItem();

            // The cooldown runs 10 s and the label counts down from 10, reaching 0 when the slider
            // does.
            iTween.ValueTo(sender.gameObject, iTween.Hash(
                "from", 1,
                "to", 0,
                "time", 10,
                "onupdate", new Action<object>(value =>
                {
                    float percent = (float)value;
                    sliderCD.value = percent;

                    float left = 10f * percent;
                    if (left <= 0f)
                    {
                        labelCD.text = string.Empty;
                        return;
                    }

                    labelCD.text = left.ToString("0");
                })));
            return;
        }

        //道具不足时打开购买界面
        foreach (Shop shop in Singleton<ShopManager>.Instance.GetAllItem())
        {
            // The first shop entry that sells this item hides the HUD and opens SceneBuyItemWnd.
            // Its ConfirmHandler re-runs this press, so a bought item is used at once. If no entry
            // matches, nothing happens.
            if (shop.ItemID == itemControl.ID)
            {
                Window<FightMainWnd>.Hide();
                Window<SceneBuyItemWnd>.Open(HandleReopen).Bind(shop);
                Window<SceneBuyItemWnd>.Instance.ConfirmHandler = () =>
                {
                    OnClickButtonItem(sender);
                };
                return;
            }
        }
    }

    private void OnClickButtonEveryplay(GameObject sender)
    {
    }

    /// <summary>
    /// 更新任务目标描述
    /// </summary>
    public void UpdateDesc(int type, int min, int max)
    {
        // Types 1 to 7 each pick a localized format, with {0} filled by min and {1} by max. Any
        // other type leaves the label unchanged.
        switch (type)
        {
            case 1:
                mLabelDesc.text = string.Format(Localization.Get("任务目标: 存活 {0}s / {1}s"), min, max);
                break;
            case 2:
                mLabelDesc.text = string.Format(Localization.Get("任务目标: 摧毁敌方单位 {0}辆 / {1}辆"), min, max);
                break;
            case 3:
                mLabelDesc.text = string.Format(Localization.Get("任务目标: 拾取道具 {0}个 / {1}个"), min, max);
                break;
            case 4:
                mLabelDesc.text = string.Format(Localization.Get("任务目标: 拾取金币 {0}次 / {1}次"), min, max);
                break;
            case 5:
                mLabelDesc.text = string.Format(Localization.Get("任务目标: 撞毁树木 {0}棵 / {1}棵"), min, max);
                break;
            case 6:
                mLabelDesc.text = string.Format(Localization.Get("任务目标: 引导敌车掉入水中 {0}辆 / {1}辆"), min, max);
                break;
            case 7:
                mLabelDesc.text = string.Format(Localization.Get("任务目标: 接送货物 {0}次 / {1}次"), min, max);
                break;
        }
    }
}
