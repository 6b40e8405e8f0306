/*
 * Runs a car garage screen built on NGUI. Awake caches widgets by hierarchy path and starts the
 * Init coroutine. Init loads a display model into each grid slot named after a car ID, greys out
 * cars the player does not own, and wires the UICenterOnChild onCenter callback. That callback
 * keeps mUserData pointing at the centered car, and the start, upgrade and back handlers read it.
 * Owned cars show a level and skill bar whose red-dot hints come from UpdateInfo. The upgrade
 * button swaps to a comparison panel built by OnClickButtonUp, and each successful level or skill
 * upgrade rebuilds that panel.
 */
using System.Collections;
using UnityEngine;
using Client.Table;

/// <summary>
/// 车辆界面
/// </summary>
public class CarsWnd : BaseWindow
{
    /// <summary>
    /// 车辆名称
    /// </summary>
    private UILabel mLabelName;
    /// <summary>
    /// 车辆数量
    /// </summary>
    private UILabel mLabelCount;
    /// <summary>
    /// 等级
    /// </summary>
    private UILabel mLabelLv;
    /// <summary>
    /// 技能
    /// </summary>
    private UILabel mLabelSkill;
    /// <summary>
    /// 描述
    /// </summary>
    private UILabel mLabelDesc;
    /// <summary>
    /// 红点-等级
    /// </summary>
    private UISprite mSpriteLvUp;
    /// <summary>
    /// 红点-技能
    /// </summary>
    private UISprite mSpriteSkillUp;
    /// <summary>
    /// 车辆品质
    /// </summary>
    private UISprite mSpriteQuality;
    /// <summary>
    /// 车辆中心对齐物体
    /// </summary>
    private UICenterOnChild mUICenterOnChild;
    /// <summary>
    /// 车辆基本信息
    /// </summary>
    private UnitBase mUserData;
    /// <summary>
    /// 中心对齐物体
    /// </summary>
    private GameObject mCenteredObject;
    /// <summary>
    /// 左侧 - 能力+数值
    /// </summary>
    private Transform mAnchorLeft;
    /// <summary>
    /// 右侧 - 升级+数值
    /// </summary>
    private Transform mAnchorRight;
    /// <summary>
    /// 底部 - 等级、技能
    /// </summary>
    private Transform mAnchorBottom;
    /// <summary>
    /// 界面左上角 - 车辆属性数值、描述
    /// </summary>
    private Transform mAnchorTopLeft;
    /// <summary>
    /// 底部按钮 - 未拥有(返回主界面)
    /// </summary>
    private Transform mAnchorBottomButton;
    /// <summary>
    /// 按钮-返回
    /// </summary>
    private Transform mButtonBack;
    /// <summary>
    /// 按钮-开始游戏
    /// </summary>
    private Transform mButtonStart;
    /// <summary>
    /// 按钮-返回主界面
    /// </summary>
    private Transform mButtonMain;

    /// <summary>
    /// Bars for HP, speed and steering; each time a car is centered, their fill is set through
    /// GetStarValue from that car's table values.
    /// </summary>
    private UISlider mSliderHP;
    private UISlider mSliderSpeed;
    private UISlider mSliderSteer;



    public override bool ResourcesWnd
    {
        get { return true; }
    }

    /// <summary>
    /// The widget paths below must match the window prefab's hierarchy. Init is started only after
    /// every field is cached, because its onCenter callback uses them.
    /// </summary>
    private void Awake()
    {
        mLabelName = transform.GetComponent<UILabel>("Sort/AnchorTop/LabelName");
        mLabelCount = transform.GetComponent<UILabel>("Sort/AnchorBottomLeft/LabelCount");
        mLabelLv = transform.GetComponent<UILabel>("Sort/AnchorBottom/LabelLv");
        mLabelSkill = transform.GetComponent<UILabel>("Sort/AnchorBottom/LabelSkill");
        mLabelDesc = transform.GetComponent<UILabel>("Sort/AnchorTopLeft/LabelDesc");
        mSpriteLvUp = transform.GetComponent<UISprite>("Sort/AnchorBottom/LabelLv/SpriteUp");
        mSpriteSkillUp = transform.GetComponent<UISprite>("Sort/AnchorBottom/LabelSkill/SpriteUp");
        mSpriteQuality = transform.GetComponent<UISprite>("SpriteQuality");
        mUICenterOnChild = transform.GetComponent<UICenterOnChild>("SoftClip/ItemGrid");
        // Transform
        mAnchorLeft = transform.Find("Sort/AnchorLeft");
        mAnchorRight = transform.Find("Sort/AnchorRight");
        mAnchorBottom = transform.Find("Sort/AnchorBottom");
        mAnchorTopLeft = transform.Find("Sort/AnchorTopLeft");
        mAnchorBottomButton = transform.Find("Sort/AnchorBottomButton");
        // Button
        mButtonBack = transform.Find("Sort/AnchorBottomRight/ButtonBack");
        mButtonStart = transform.Find("Sort/AnchorBottomRight/ButtonStart");
        mButtonMain = transform.Find("Sort/AnchorBottomRight/ButtonMain");
        mSliderHP = transform.GetComponent<UISlider>("Sort/AnchorTopLeft/LabelHP/SliderHP");
        mSliderSpeed = transform.GetComponent<UISlider>("Sort/AnchorTopLeft/LabelSpeed/SliderSpeed");
        mSliderSteer = transform.GetComponent<UISlider>("Sort/AnchorTopLeft/LabelSteer/SliderSteer");
        // Init
        StartCoroutine(Init());
    }

    /// <summary>
    /// Runs as a coroutine so it can wait for the grid layout before the first CenterOn. It also
    /// yields one frame for each car whose model is missing.
    /// </summary>
    private IEnumerator Init()
    {
        // The owned-car package is captured by the onCenter closure, which reads this reference
        // rather than fetching it again on each centering.
        Package cars = Singleton<PlayerDataManager>.Instance.Cars;
        // has counts owned cars and all counts displayed cars; for example, five eligible cars
        // with three owned gives the label 3/5.
        int has = 0;
        int all = 0;

        // 清除子节点
        for (int i = 0; i < mUICenterOnChild.transform.childCount; i++)
        {
            // Every grid child is expected to have a Rotation node. Only its first child is
            // destroyed, so a slot holding one earlier model is emptied before a new model is
            // added.
            Transform rotation = mUICenterOnChild.transform.GetChild(i).Find("Rotation");

            if (rotation.childCount > 0) 
            {
                NGUITools.Destroy(rotation.GetChild(0).gameObject); 
            }
        }

        // Table rows are walked in the order GetAllItem returns them, and only IDs at or below 500
        // get a slot.
        UnitBase[] items = Singleton<UnitBaseManager>.Instance.GetAllItem();
        for (int i = 0; i < items.Length; i++)
        {
            UnitBase item = items[i];

            // 排除系统车辆
            if (item.ID > 500) continue;

            // all is incremented before the model load, so a car whose model is missing still
            // counts toward the total but never toward has.
            all++;

            // Each eligible ID needs a pre-built grid child named by that ID. The slot is
            // activated and tagged with its row so that onCenter can read the row back through
            // GetUserData.
            GameObject itemGridChild = mUICenterOnChild.transform.Find(item.ID.ToString()).gameObject;
            NGUITools.SetActive(itemGridChild, true);

            // 克隆预设体时使用的名字
            itemGridChild.name = item.ID.ToString();
            // 设置选中车辆的默认数据
            itemGridChild.SetUserData(item);
         
            // Display models are loaded from the table's Prefab path with a _Show suffix.
            GameObject goModel = Resources.Load<GameObject>(item.Prefab + "_Show");
            if (goModel == null)
            {
                Debug.LogErrorFormat("CarsWnd: 找不到预设体[{0}]", item.Prefab + "_Show");
                // When the model is missing, the slot stays active with no model and the loop
                // resumes on the next frame.
                yield return null;
                continue;
            }

            // The model is parented under the slot's Rotation node and reset to its origin with a
            // uniform scale of 60.
            GameObject currObject = NGUITools.AddChild(itemGridChild.transform.Find("Rotation").gameObject, goModel);
            currObject.transform.localPosition = Vector3.zero;
            currObject.transform.localRotation = Quaternion.identity;
            currObject.transform.localScale = new Vector3(60.0f, 60.0f, 60.0f);

            // 未拥有的车辆, 设置为灰色
            if (!cars.ExistItem(item.ID))
            {
                // Only the first MeshRenderer found is tinted. renderer.materials returns
                // per-renderer instances, so the tint does not change the shared material assets.
                MeshRenderer meshRenderer = currObject.GetComponentInChildren<MeshRenderer>();
                Material[] materials = meshRenderer.materials;
                for (int j = 0; j < materials.Length; j++)
                {
                    Material material = materials[j];
                    // All three channels are equal, so unowned cars appear as a flat grey tint.
                    material.color = new Color(0.1764706f, 0.1764706f, 0.1764706f);
                }
            }
            else
            {
                has++;
            }
            // Applies the root's layer to every descendant so that the whole model shares one
            // layer.
            NGUITools.SetLayer(currObject, currObject.layer);
        }
        mLabelCount.text = string.Format("{0}/{1}", has, all);

        // Fires whenever the grid centers a slot, including the initial CenterOn at the end of
        // Init.
        mUICenterOnChild.onCenter = (centeredObject) =>
        {
            // A slot without stored UnitBase data skips the text and panel update but still runs
            // the tween swap below.
            UnitBase item = centeredObject.GetUserData<UnitBase>();
            if (item != null)
            {
                // The name is wrapped in NGUI colour markup of the form [colour]text[-], using the
                // colour string for the car's quality.
                mLabelName.text = string.Format("{0} [{1}]{2}[-]", Localization.Get("名称:"), UIHelper.GetQualityColor(item.Quality), Localization.Get(item.Name));
                mLabelDesc.text = Localization.Get(item.Desc);

                // For example, a Speed of 5 fills its bar to 0.5; any value outside 1 to 10
                // empties the bar.
                mSliderHP.value = GetStarValue(item.HP);
                mSliderSpeed.value = GetStarValue(item.Speed);
                mSliderSteer.value = GetStarValue(item.Steer);

                // Sets a background tint per quality; any quality other than the three listed uses
                // the default colour.
                switch ((EItemQuality)item.Quality)
                {
                    case EItemQuality.BLUE: mSpriteQuality.color = new Color(0.2039216f, 0.2f, 0.6f); break;
                    case EItemQuality.PURPLE: mSpriteQuality.color = new Color(0.3490196f, 0.1490196f, 0.5450981f); break;
                    case EItemQuality.ORANGE: mSpriteQuality.color = new Color(0.6509804f, 0.6f, 0.2f); break;
                    default: mSpriteQuality.color = new Color(0.2f, 0.5294118f, 0.1960784f); break;
                }

                // Owned cars get the start button and the level/skill bar with refreshed red dots.
                // Unowned cars get the main-menu button and the bottom button anchor, with their
                // stats still shown.
                if (cars.ExistItem(item.ID))
                {
                    NGUITools.SetActive(mButtonBack.gameObject, false);
                    NGUITools.SetActive(mButtonStart.gameObject, true);
                    NGUITools.SetActive(mButtonMain.gameObject, false);
                    NGUITools.SetActive(mAnchorLeft.gameObject, false);
                    NGUITools.SetActive(mAnchorRight.gameObject, false);
                    NGUITools.SetActive(mAnchorBottom.gameObject, true);
                    NGUITools.SetActive(mAnchorTopLeft.gameObject, true);
                    NGUITools.SetActive(mAnchorBottomButton.gameObject, false);

                    UpdateInfo(item.ID);
                }
                else
                {
                    NGUITools.SetActive(mButtonBack.gameObject, false);
                    NGUITools.SetActive(mButtonStart.gameObject, false);
                    NGUITools.SetActive(mButtonMain.gameObject, true);
                    NGUITools.SetActive(mAnchorLeft.gameObject, false);
                    NGUITools.SetActive(mAnchorRight.gameObject, false);
                    NGUITools.SetActive(mAnchorBottom.gameObject, false);
                    NGUITools.SetActive(mAnchorTopLeft.gameObject, true);
                    NGUITools.SetActive(mAnchorBottomButton.gameObject, true);
                }

                // Set for owned and unowned cars alike, so any handler reading mUserData must
                // check ownership itself, as OnClickButtonUp does through FindItem.
                mUserData = item;
            }

            // The previously centered slot's tweens restart in reverse, then the new slot's tweens
            // play forward. Recentering the same slot runs both on one object, and the forward
            // play is applied last.
            if (mCenteredObject != null)
            {
                UITweener[] tweeners = mCenteredObject.GetComponents<UITweener>();
                for (int i = 0; i < tweeners.Length; i++)
                {
                    UITweener tw = tweeners[i];
                    tw.ResetToBeginning();
                    tw.PlayReverse();
                }
            }

            UITweener[] tweeners2 = centeredObject.GetComponents<UITweener>();
            for (int i = 0; i < tweeners2.Length; i++)
            {
                UITweener tw = tweeners2[i];
                tw.ResetToBeginning();
                tw.PlayForward();
            }

            mCenteredObject = centeredObject;
        };

        // 等待容器重新计算完
        yield return new WaitForEndOfFrame();
        // Centers the slot whose name equals the player's Data.Role. This triggers onCenter and
        // fills the labels for the first time.
        mUICenterOnChild.CenterOn(mUICenterOnChild.transform.Find(Singleton<PlayerDataManager>.Instance.Data.Role.ToString()));
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    private void OnClickButtonStart(GameObject sender)
    {
        // Nothing has been centered yet, because mUserData is set only inside onCenter.
        if (mUserData == null) 
        {
            return;
        }

        // The scene loads only when the player data manager accepts the chosen car ID; otherwise
        // an error dialog opens over this screen.
        if (Singleton<PlayerDataManager>.Instance.RequestStart(mUserData.ID))
        {
            LoadingHelper.LoadScene((int)EFixedSceneID.MAIN);
        }
        else
        {
            Window<MessageWnd>.Open().SetMessage("异常", "数据异常", EMessageStyle.OK);
        }
    }

    /// <summary>
    /// 返回游戏主界面
    /// </summary>
    private void OnClickButtonMain(GameObject sender)
    {
        LoadingHelper.LoadScene((int)EFixedSceneID.MAIN);
    }

    /// <summary>
    /// 升级按钮
    /// </summary>
    private void OnClickButtonUp(GameObject sender)
    {
        if (mUserData == null) 
        {
            return;
        }

        // Exits silently for unowned cars, because the package has no Item for them.
        Item cars = Singleton<PlayerDataManager>.Instance.Cars.FindItem(mUserData.ID);
        if (cars == null) 
        {
            return; 
        }

        // Switches to the comparison layout by showing the upgrade panels and hiding the bottom
        // bar and stats; the bottom button anchor is left as it is.
        NGUITools.SetActive(mButtonBack.gameObject, true);
        NGUITools.SetActive(mButtonStart.gameObject, false);
        NGUITools.SetActive(mButtonMain.gameObject, false);
        NGUITools.SetActive(mAnchorLeft.gameObject, true);
        NGUITools.SetActive(mAnchorRight.gameObject, true);
        NGUITools.SetActive(mAnchorBottom.gameObject, false);
        NGUITools.SetActive(mAnchorTopLeft.gameObject, false);
       
        // These widgets are looked up again on every call, by child path under each anchor.
        UILabel labelHPLvMin = mAnchorRight.GetComponent<UILabel>("LabelHPLvMin");
        UILabel labelHPLvMax = mAnchorRight.GetComponent<UILabel>("LabelHPLvMax");
        UILabel labelHPMin = mAnchorRight.GetComponent<UILabel>("LabelMinHP");
        UILabel labelHPMax = mAnchorRight.GetComponent<UILabel>("LabelMaxHP");
        UILabel labelHPValue = mAnchorRight.GetComponent<UILabel>("LabelCount");
        UILabel labelHPFull = mAnchorRight.GetComponent<UILabel>("LabelLvMax");

        labelHPLvMin.text = string.Format("Lv.{0}", cars.Level);
        // Current HP is the base HPMax plus a percentage bonus from the level row, rounded up; for
        // example, HPMax 250 with a level HP of 5 gives 250 + ceil(12.5) = 263.
        labelHPMin.text = (Singleton<PlayerAttribManager>.Instance.GetItem(cars.ID).HPMax +
            Mathf.CeilToInt(Singleton<PlayerAttribManager>.Instance.GetItem(cars.ID).HPMax * (Singleton<PlayerLevelUpManager>.Instance.GetItem(cars.Level).HP * 0.01f))).ToString();

        // No row for the next level means the car is at the level cap, so only the full-level
        // label is shown.
        if (Singleton<PlayerLevelUpManager>.Instance.GetItem(cars.Level + 1) == null)
        {
            NGUITools.SetActive(labelHPLvMax.gameObject, false);
            NGUITools.SetActive(labelHPMax.gameObject, false);
            NGUITools.SetActive(labelHPValue.gameObject, false);
            NGUITools.SetActive(labelHPFull.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(labelHPLvMax.gameObject, true);
            NGUITools.SetActive(labelHPMax.gameObject, true);
            NGUITools.SetActive(labelHPValue.gameObject, true);
            NGUITools.SetActive(labelHPFull.gameObject, false);

            labelHPLvMax.text = string.Format("Lv.{0}", cars.Level + 1);
            // Applies the same formula with the next level's row to produce the preview value.
            labelHPMax.text = (Singleton<PlayerAttribManager>.Instance.GetItem(cars.ID).HPMax +
                Mathf.CeilToInt(Singleton<PlayerAttribManager>.Instance.GetItem(cars.ID).HPMax * (Singleton<PlayerLevelUpManager>.Instance.GetItem(cars.Level + 1).HP * 0.01f))).ToString();

            UnitBase unitBaseData = Singleton<UnitBaseManager>.Instance.GetItem(cars.ID);
            if (unitBaseData != null)
            {
                // The gold cost comes from the current level's row and the car's quality, the same
                // call UpdateInfo uses for its red dot.
                labelHPValue.text = UIHelper.GetLevelUpGold(Singleton<PlayerLevelUpManager>.Instance.GetItem(cars.Level),
                    unitBaseData.Quality).ToString();
            }
        }

        UILabel labelSkillLvMin = mAnchorLeft.GetComponent<UILabel>("LabelSkillLvMin");
        UILabel labelSkillLvMax = mAnchorLeft.GetComponent<UILabel>("LabelSkillLvMax");
        UILabel labelSkillMin = mAnchorLeft.GetComponent<UILabel>("LabelMinDesc");
        UILabel labelSkillMax = mAnchorLeft.GetComponent<UILabel>("LabelMaxDesc");
        UILabel labelSkillFull = mAnchorLeft.GetComponent<UILabel>("LabelSkillMax");
        UILabel labelSkillValue = mAnchorLeft.GetComponent<UILabel>("LabelCount");
        UISlider sliderSkillValue = mAnchorLeft.GetComponent<UISlider>("SliderCount");

        labelSkillLvMin.text = string.Format("Lv.{0}", cars.SkillLv);
        // Builds the skill text for the current level from the car's skill row and the buff that
        // skill references; the skill row is keyed by car ID.
        labelSkillMin.text = UIHelper.GetSkillDesc(cars.SkillLv, Singleton<SkillManager>.Instance.GetItem(mUserData.ID),
            Singleton<BuffBaseManager>.Instance.GetItem(Singleton<SkillManager>.Instance.GetItem(mUserData.ID).BuffID));

        // Skill level 20 is treated as the cap both here and in UpdateInfo, so the two checks must
        // change together.
        if (cars.SkillLv < 20)
        {
            NGUITools.SetActive(labelSkillLvMax.gameObject, true);
            NGUITools.SetActive(labelSkillMax.gameObject, true);
            NGUITools.SetActive(labelSkillValue.gameObject, true);
            NGUITools.SetActive(sliderSkillValue.gameObject, true);
            NGUITools.SetActive(labelSkillFull.gameObject, false);

            labelSkillLvMax.text = string.Format("Lv.{0}", cars.SkillLv + 1);
            labelSkillMax.text = UIHelper.GetSkillDesc(cars.SkillLv + 1, Singleton<SkillManager>.Instance.GetItem(mUserData.ID),
                Singleton<BuffBaseManager>.Instance.GetItem(Singleton<SkillManager>.Instance.GetItem(mUserData.ID).BuffID));
            // Progress uses the requirement row for the current skill level; for example, Num 3
            // against a requirement of 10 shows 3/10 and fills the slider to 0.3.
            labelSkillValue.text = string.Format("{0}/{1}", cars.Num, Singleton<SkillLevelUpManager>.Instance.GetItem(cars.SkillLv).Num);
            sliderSkillValue.value = (float)cars.Num / (float)Singleton<SkillLevelUpManager>.Instance.GetItem(cars.SkillLv).Num;
        }
        else
        {
            NGUITools.SetActive(labelSkillLvMax.gameObject, false);
            NGUITools.SetActive(labelSkillMax.gameObject, false);
            NGUITools.SetActive(labelSkillValue.gameObject, false);
            NGUITools.SetActive(sliderSkillValue.gameObject, false);
            NGUITools.SetActive(labelSkillFull.gameObject, true);
        }
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    private void OnClickButtonBack(GameObject sender)
    {
        // Restores the owned layout, then refreshes the labels and red dots, since an upgrade may
        // have changed the level, gold or car count.
        NGUITools.SetActive(mAnchorLeft.gameObject, false);
        NGUITools.SetActive(mAnchorRight.gameObject, false);
        NGUITools.SetActive(mButtonBack.gameObject, false);
        NGUITools.SetActive(mButtonStart.gameObject, true);
        NGUITools.SetActive(mAnchorBottom.gameObject, true);
        NGUITools.SetActive(mAnchorTopLeft.gameObject, true);

        if (mUserData != null)
        {
            UpdateInfo(mUserData.ID);
        }
    }

    /// <summary>
    /// 等级升级
    /// </summary>
    private void OnClickButtonLvUp(GameObject sender)
    {
        if (mUserData == null) 
        {
            return; 
        }

        // On success, a Fx_ShengJi effect is spawned under the car's slot and destroyed after 3
        // seconds, and a sound plays at half volume.
        if (Singleton<PlayerDataManager>.Instance.RequestLvUp(mUserData.ID))
        {
            Transform slot = mUICenterOnChild.transform.Find(mUserData.ID.ToString());
            if (slot != null)
            {
                Destroy(NGUITools.AddChild(slot.gameObject, Resources.Load<GameObject>("Fx_ShengJi")), 3);
                Singleton<SoundManager>.Instance.PlaySound("XiuLi_Fx", 0.5f);
            }

            // Rebuilds the comparison panel to show the new values; OnClickButtonUp ignores its
            // sender.
            OnClickButtonUp(gameObject);
        }
        else
        {
            // Any refusal is reported as a lack of gold. Confirming hides this window and opens
            // the shop bound to EShopWnd.GOLD, passing HandleReopen to Open.
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("金币不足!是否前往充值?"), EMessageStyle.OK_CANCEL);
            Window<MessageWnd>.Instance.ConfirmHandler = () =>
            {
                // 关闭车辆界面
                Window<CarsWnd>.Hide();

                // 打开商店界面
                Window<ShopWnd>.Open(HandleReopen).Bind(EShopWnd.GOLD);
            };
        }
    }

    /// <summary>
    /// 技能升级
    /// </summary>
    private void OnClickButtonSkillUp(GameObject sender)
    {
        if (mUserData == null) 
        {
            return; 
        }

        // Follows the same flow as the level upgrade, but a refusal is reported as too few cars
        // for the upgrade, and confirming loads the chest scene.
        if (Singleton<PlayerDataManager>.Instance.RequestSkillUp(mUserData.ID))
        {
            Transform slot = mUICenterOnChild.transform.Find(mUserData.ID.ToString());
            if (slot != null)
            {
                Destroy(NGUITools.AddChild(slot.gameObject, Resources.Load<GameObject>("Fx_ShengJi")), 3);
                Singleton<SoundManager>.Instance.PlaySound("XiuLi_Fx", 0.5f);
            }

            OnClickButtonUp(gameObject);
        }
        else
        {
            Window<MessageWnd>.Open().SetMessage(Localization.Get("提示"), Localization.Get("升级所需车辆不足!是否前往抽车?"), EMessageStyle.OK_CANCEL);
            Window<MessageWnd>.Instance.ConfirmHandler = () =>
            {
                LoadingHelper.LoadScene((int)EFixedSceneID.CHEST);
            };
        }
    }

    /// <summary>
    /// 返回抽车界面
    /// </summary>
    private void OnClickButtonCars(GameObject sender)
    {
        LoadingHelper.LoadScene((int)EFixedSceneID.CHEST);
    }

    /// <summary>
    /// Refreshes the bottom bar for an owned car and returns silently when the ID is not in the
    /// package.
    /// </summary>
    private void UpdateInfo(int id)
    {
        Item cars = Singleton<PlayerDataManager>.Instance.Cars.FindItem(id);
        if (cars == null) 
        {
            return; 
        }

        // level is true while a next-level row exists, and skill is true below skill level 20.
        bool level = (Singleton<PlayerLevelUpManager>.Instance.GetItem(cars.Level + 1) != null);
        bool skill = cars.SkillLv < 20;

        // At the cap, the number is replaced by red full-level markup inside the localized format.
        mLabelLv.text = string.Format(Localization.Get("等级: Lv.{0}"), level ? cars.Level.ToString() : "[FF0000]满级[-]");
        mLabelSkill.text = string.Format(Localization.Get("技能: Lv.{0}"), skill ? cars.SkillLv.ToString() : "[FF0000]满级[-]");

        UnitBase unitBaseData = Singleton<UnitBaseManager>.Instance.GetItem(id);
        // The level red dot needs a next level, a table row for the car, and gold at least equal
        // to the cost for the current level.
        if (level && unitBaseData != null && Singleton<PlayerDataManager>.Instance.Data.Gold >=
            UIHelper.GetLevelUpGold(Singleton<PlayerLevelUpManager>.Instance.GetItem(cars.Level), unitBaseData.Quality))
        {
            NGUITools.SetActive(mSpriteLvUp.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(mSpriteLvUp.gameObject, false);
        }

        // Short-circuiting keeps the SkillLevelUp lookup from running at the skill cap. The dot
        // shows when Num meets the current level's requirement.
        if (skill && cars.Num >= Singleton<SkillLevelUpManager>.Instance.GetItem(cars.SkillLv).Num)
        {
            NGUITools.SetActive(mSpriteSkillUp.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(mSpriteSkillUp.gameObject, false);
        }
    }

    /// <summary>
    /// Maps a table stat from 1 to 10 to a fixed slider fill. The steps are uneven, for example 1
    /// gives 0.085 and 9 gives 0.915, and any other value gives 0.
    /// </summary>
    private float GetStarValue(int value)
    {
        switch (value)
        {
            case 1: return 0.085f;
            case 2: return 0.200f;
            case 3: return 0.295f;
            case 4: return 0.400f;
            case 5: return 0.500f;
            case 6: return 0.600f;
            case 7: return 0.710f;
            case 8: return 0.800f;
            case 9: return 0.915f;
            case 10:return 1.000f;
        }

        return 0.0f;
    }
}
