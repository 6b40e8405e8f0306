/*
 * Runs the chest-draw screen. On Awake it loads three weight tables from ChestRandomManager rows 1
 * to 3 and shows the gold and gem prices from the first SettingManager row. A one-draw click
 * charges gold and a ten-draw click charges gems. Each draw picks unit IDs with RandomUnitBaseID,
 * sends them through RequestChest, hides the bottom anchors and plays an Animator clip. An iTween
 * tween then acts as a timer: when it completes, this window hides and ChestGetWnd opens with the
 * same IDs and HandleReopen as its callback. mIsChest stays set for that span.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Client.Table;

public class ChestWnd : BaseWindow
{
    private EItemQuality mItemQuality = EItemQuality.GREEN;
    /// <summary>
    /// Percentage weights per quality tier: in RandomUnitBaseID, entry i maps to quality i+1.
    /// mTenOneRandomInt is used only for the tenth pick of a ten-draw.
    /// </summary>
    private int[] mOneRandomInt;
    private int[] mTenRandomInt;
    private int[] mTenOneRandomInt;
    /// <summary>
    /// Set from a paid draw until its tween completes; while true, OpenBuyGoldWnd and
    /// OpenRechargeWnd return without opening anything.
    /// </summary>
    private bool mIsChest;
    private Animator mAnimator;
    private UILabel mLabelGold;
    private UILabel mLabelGem;
    private Transform mAnchorBottom;
    private Transform mAnchorBottomLeft;
    private Transform mAnchorBottomRight;

    public override bool ResourcesWnd
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Besides closing, this loads the main scene, so leaving the chest screen always changes
    /// scene.
    /// </summary>
    public override void OnClickClose(GameObject sender)
    {
        Window<ChestWnd>.Close();
        LoadingHelper.LoadScene((int)EFixedSceneID.MAIN);
    }

    public override void OpenBuyGoldWnd(GameObject sender)
    {
        if (this.mIsChest)
            return;

        base.OpenBuyGoldWnd(sender);
    }

    public override void OpenRechargeWnd(GameObject sender)
    {
        if (this.mIsChest)
            return;

        base.OpenRechargeWnd(sender);
    }

    /// <summary>
    /// Passed as the reopen callback to ShopWnd and ChestGetWnd, so coming back restores the three
    /// anchors that a draw hides.
    /// </summary>
    public override void HandleReopen()
    {
        base.HandleReopen();

        NGUITools.SetActive(this.mAnchorBottom.gameObject, true);
        NGUITools.SetActive(this.mAnchorBottomLeft.gameObject, true);
        NGUITools.SetActive(this.mAnchorBottomRight.gameObject, true);
    }

    private void Awake()
    {
        // IDs 1, 2 and 3 select the one-draw table, the ten-draw table and the table for the tenth
        // ten-draw pick.
        this.mOneRandomInt = Singleton<ChestRandomManager>.Instance.GetItem(1L).Random;
        this.mTenRandomInt = Singleton<ChestRandomManager>.Instance.GetItem(2L).Random;
        this.mTenOneRandomInt = Singleton<ChestRandomManager>.Instance.GetItem(3L).Random;
        // Looked up by name across the whole scene, not under this window. If the object has no
        // Animator, mAnimator is null and both draw handlers return before charging.
        this.mAnimator = GameObject.Find("ChouJiangJi").GetComponent<Animator>();
        this.mLabelGold = this.transform.GetComponent<UILabel>("AnchorBottom/LabelGold");
        this.mLabelGem = this.transform.GetComponent<UILabel>("AnchorBottom/LabelGem");
        this.mAnchorBottom = this.transform.Find("AnchorBottom");
        this.mAnchorBottomLeft = this.transform.Find("AnchorBottomLeft");
        this.mAnchorBottomRight = this.transform.Find("AnchorBottomRight");
        // The labels read the same ChestOne and ChestTen fields that the draw handlers deduct, so
        // the shown price and the charge come from one source.
        this.mLabelGold.text = Singleton<SettingManager>.Instance.GetAllItem()[0].ChestOne.ToString();
        this.mLabelGem.text = Singleton<SettingManager>.Instance.GetAllItem()[0].ChestTen.ToString();
    }

    private void OnClickButtonOne(GameObject sender)
    {
        if (this.mAnimator == null)
            return;

        // AddGold receives the negated price. A false result means no deduction happened, and the
        // player is offered the gold shop instead of a draw.
        if (!Singleton<PlayerDataManager>.Instance.AddGold(-Singleton<SettingManager>.Instance.GetAllItem()[0].ChestOne))
        {
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("金币不足!是否前往充值?"), EMessageStyle.OK_CANCEL);
            // The confirm handler only hides this window, and HandleReopen is handed to ShopWnd so
            // the anchors come back on return.
            Window<MessageWnd>.Instance.ConfirmHandler = delegate ()
            {
                Window<ChestWnd>.Hide();
                Window<ShopWnd>.Open(new Action(this.HandleReopen)).Bind(EShopWnd.GOLD);
            };
            return;
        }

        mIsChest = true;
        NGUITools.SetActive(mAnchorBottom.gameObject, false);
        NGUITools.SetActive(mAnchorBottomLeft.gameObject, false);
        NGUITools.SetActive(mAnchorBottomRight.gameObject, false);
        
        int  unitBaseID = this.RandomUnitBaseID(this.mOneRandomInt);
        List<int> list = new List<int>();
        list.Add(unitBaseID);
        // The ID is sent before any animation plays, so the result is fixed first and the clip
        // only reveals it.
        Singleton<PlayerDataManager>.Instance.RequestChest(list);
        UnitBase item = Singleton<UnitBaseManager>.Instance.GetItem(unitBaseID);

        // The clip follows the drawn unit's quality; GREEN and any value not listed fall through
        // to the Common clip.
        switch ((EItemQuality)item.Quality)
        {
            case EItemQuality.BLUE:
            this.mAnimator.Play("ChouJiangJi_Rare", 0, 0f);
            break;
            case EItemQuality.PURPLE:
            this.mAnimator.Play("ChouJiangJi_Epic", 0, 0f);
            break;
            case EItemQuality.ORANGE:
            this.mAnimator.Play("ChouJiangJi_Legendary", 0, 0f);
            break;
            default:
            this.mAnimator.Play("ChouJiangJi_Common", 0, 0f);
            break;
        }
        // The tween animates from 0 to 1 over 3 seconds with an empty onupdate, so it serves only
        // as a delay before oncomplete.
        iTween.ValueTo(
            this.gameObject,
            iTween.Hash(
                "from",
                0,
                "to",
                1,
                "time",
                3,
                "onupdate",
                string.Empty,
                "oncomplete",
                new Action<object>(delegate(object value)
                {
                    Window<ChestWnd>.Hide();

                    Window<ChestGetWnd>.Open(new Action(this.HandleReopen)).Bind(new List<int>
                    {
                        unitBaseID
                    });

                    // Cleared after ChestGetWnd opens, which lets the buy-gold and recharge
                    // buttons work again.
                    mIsChest = false;
                })));
    }

    private void OnClickButtonTen(GameObject sender)
    {
        if (this.mAnimator == null)
            return;

        if (!Singleton<PlayerDataManager>.Instance.AddGem(-Singleton<SettingManager>.Instance.GetAllItem()[0].ChestTen))
        {
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("钻石不足!是否前往充值?"), EMessageStyle.OK_CANCEL);
            Window<MessageWnd>.Instance.ConfirmHandler = delegate ()
            {
                Window<ChestWnd>.Hide();
                Window<ShopWnd>.Open(new Action(this.HandleReopen)).Bind(EShopWnd.GEM);
            };
            return;
        }
        else
        {
            mIsChest = true;
            NGUITools.SetActive(this.mAnchorBottom.gameObject, false);
            NGUITools.SetActive(this.mAnchorBottomLeft.gameObject, false);
            NGUITools.SetActive(this.mAnchorBottomRight.gameObject, false);
            List<int> unitBaseIDList = new List<int>();
            // Nine picks from the ten-draw table plus one from mTenOneRandomInt make ten IDs. The
            // special pick is always the last list entry.
            for (int i = 0; i < 9; i++)
            {
                unitBaseIDList.Add(RandomUnitBaseID(this.mTenRandomInt));
            }
            unitBaseIDList.Add(RandomUnitBaseID(this.mTenOneRandomInt));
            Singleton<PlayerDataManager>.Instance.RequestChest(unitBaseIDList);
            this.mAnimator.Play("ChouJiangJi_Ten", 0, 0f);
            // Same timer pattern as the one-draw, but 6.5 seconds for the ten-draw clip.
            iTween.ValueTo(this.gameObject,
                iTween.Hash(new object[] {
                        "from",
                        0,
                        "to",
                        1,
                        "time",
                        6.5,
                        "onupdate",
                        string.Empty,
                        "oncomplete",
                        new Action<object>(delegate (System.Object value)
                        {
                            Window<ChestWnd>.Hide();
                            Window<ChestGetWnd>.Open(new Action(this.HandleReopen)).Bind(unitBaseIDList);

                            mIsChest = false;
                        })
                }));
        }
    }

    private void OnClickButtonGarage(GameObject sender)
    {
        LoadingHelper.LoadScene((int)EFixedSceneID.CARS);
    }

    /// <summary>
    /// Picks a quality by weighted roll, then a uniform random unit of that quality. Example with
    /// weights {60, 30, 10} and roll 75: 75-60=15, not below 0; 15-30=-15, below 0 at index 1, so
    /// the quality is (EItemQuality)2. If the weights sum below 100 and the roll passes them all,
    /// the quality stays GREEN.
    /// </summary>
    private int RandomUnitBaseID(int[] random)
    {
        EItemQuality itemQuality = EItemQuality.GREEN;
        // The integer overload excludes the upper bound, so the roll is 0 to 99 and weights act as
        // percentages.
        int roll = UnityEngine.Random.Range(0, 100);
        int index = 0;
        while (index < random.Length)
        {
            roll -= random[index];
            if (roll < 0)
            {
                itemQuality = (EItemQuality)(index + 1);
                break;
            }
            ++index;
        }
        List<UnitBase> unitBaseList = new List<UnitBase>();
        foreach (UnitBase unitBase in Singleton<UnitBaseManager>.Instance.GetAllItem())
        {
            // Only unit IDs up to 500 are drawable.
            if (unitBase.ID <= 500)
            {
                if (unitBase.Quality == (int)itemQuality)
                {
                    unitBaseList.Add(unitBase);
                }
            }
        }
        // Returns 0 when no unit has the chosen quality.
        return unitBaseList.Count <= 0 ? 0 : unitBaseList[UnityEngine.Random.Range(0, unitBaseList.Count)].ID;
    }
}
