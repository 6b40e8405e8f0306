/*
 * Shows the cars won from a chest. Bind must run after Awake has cached the widgets, and it takes
 * the list of won car IDs. A single ID puts one display model and a coloured name in View and
 * tints the background by quality. Any other count starts DelayTen, which fills the pre-built name
 * and view slots by index, revealing one car every half second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Client.Table;

/// <summary>
/// 宝箱获取车辆界面
/// </summary>
public class ChestGetWnd : BaseWindow
{
    /// <summary>
    /// 名字
    /// </summary>
    private UILabel mLabelName;
    /// <summary>
    /// 展示
    /// </summary>
    private Transform mView;
    /// <summary>
    /// 10连抽 - 车辆名称Grid
    /// </summary>
    private Transform mItemGridName;
    /// <summary>
    /// 10连抽 - 车辆展示Grid
    /// </summary>
    private Transform mItemGridView;
    /// <summary>
    /// 车辆品质颜色刷颜色
    /// </summary>
    private UISprite mSpriteQuality;

    #region 重载函数
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void OnClickClose(GameObject sender)
    {
        Window<ChestGetWnd>.Close();
    }

    /// <summary>
    /// 绑定玩家车辆数据
    /// </summary>
    public void Bind(List<int> role)
    {
        // Exactly one ID takes the single display; an empty list also goes to the else branch,
        // where DelayTen does nothing.
        if (role.Count == 1)
        {
            UnitBase item = Singleton<UnitBaseManager>.Instance.GetItem(role[0]);
            if (item == null)
            {
                Debug.LogErrorFormat("{0}: 找不到表格数据UnitBase[{1}]", GetType().ToString(), role[0]);
                // On a missing row or model, the method returns before showing the name or view,
                // which leaves the window without a car.
                return;
            }

            GameObject goModel = Resources.Load<GameObject>(item.Prefab + "_Show");
            if (goModel == null)
            {
                Debug.LogErrorFormat("{0}: 找不到预设体[{1}]", GetType().ToString(), item.Prefab + "_Show");
                return;
            }

            GameObject currObject = NGUITools.AddChild(mView.gameObject, goModel);
            currObject.transform.localPosition = Vector3.zero;
            currObject.transform.localRotation = Quaternion.identity;
            // Unlike the garage grid, the model here keeps its prefab's unit scale.
            currObject.transform.localScale = Vector3.one;
            NGUITools.SetLayer(currObject, currObject.layer);

            NGUITools.SetActive(mLabelName.gameObject, true);
            NGUITools.SetActive(mView.gameObject, true);

            mLabelName.text = string.Format("[{0}]{1}[-]", UIHelper.GetQualityColor(item.Quality), Localization.Get(item.Name));

            // 背景颜色品质区分
            switch ((EItemQuality)item.Quality)
            {
                case EItemQuality.BLUE: mSpriteQuality.color = new Color(0.2039216f, 0.2f, 0.6f); break;
                case EItemQuality.PURPLE: mSpriteQuality.color = new Color(0.3490196f, 0.1490196f, 0.5450981f); break;
                case EItemQuality.ORANGE: mSpriteQuality.color = new Color(0.6509804f, 0.6f, 0.2f); break;
                default: mSpriteQuality.color = new Color(0.2f, 0.5294118f, 0.1960784f); break;
            }
        }
        else 
        {
            // Started by name, so it can be stopped with StopCoroutine("DelayTen"). The background
            // always gets the default tint, whichever cars were won.
            StartCoroutine("DelayTen", role);
            mSpriteQuality.color = new Color(0.2f, 0.5294118f, 0.1960784f);
        }
    }
    #endregion
    #region 子函数 - 初始化
    /// <summary>
    /// 初始化UI变量
    /// </summary>
    private void Awake()
    {
        mLabelName = transform.GetComponent<UILabel>("LabelName");
        mView = transform.Find("View");
        mItemGridName = transform.Find("ItemGridName");
        mItemGridView = transform.Find("ItemGridView");
        mSpriteQuality = transform.GetComponent<UISprite>("SpriteQuality");
    }
    /// <summary>
    /// 10连抽协成实现
    /// </summary>
    private IEnumerator DelayTen(List<int> role)
    {        
        // Slot i of each grid shows car i, so the list must not be longer than either grid's child
        // count.
        for (int i = 0; i < role.Count; i++)
        {
            UILabel gridName = mItemGridName.GetChild(i).GetComponent<UILabel>();
            Transform gridView = mItemGridView.GetChild(i);
            UnitBase item = Singleton<UnitBaseManager>.Instance.GetItem(role[i]);
            if (item == null)
            {
                Debug.LogErrorFormat("{0}: 找不到表格数据UnitBase[{1}]", GetType().ToString(), role[i]);
                // A bad entry is skipped after one frame without the half-second pause, and its
                // slots are left untouched.
                yield return null;
                continue;
            }

            GameObject goModel = Resources.Load<GameObject>(item.Prefab + "_Show");
            if (goModel == null)
            {
                Debug.LogErrorFormat("{0}: 找不到预设体[{1}]", GetType().ToString(), item.Prefab + "_Show");
                yield return null;
                continue;
            }

            GameObject currObject = NGUITools.AddChild(gridView.gameObject, goModel);
            currObject.transform.localPosition = Vector3.zero;
            currObject.transform.localRotation = Quaternion.identity;
            currObject.transform.localScale = Vector3.one;
            NGUITools.SetLayer(currObject, currObject.layer);

            NGUITools.SetActive(gridName.gameObject, true);
            NGUITools.SetActive(gridView.gameObject, true);

            gridName.text = string.Format("[{0}]{1}[-]", UIHelper.GetQualityColor(item.Quality), Localization.Get(item.Name));
            // The half-second wait after each shown car reveals the cars one at a time.
            yield return new WaitForSeconds(0.5f);
        }
    }
    #endregion
}
