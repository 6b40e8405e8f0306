/*
 * Base for UI windows with an optional gold-and-gem resource bar, shop shortcuts and a tweened
 * close. Subclasses turn the bar on by overriding ResourcesWnd. OnWindowOpen must run before
 * UpdateResources, because only OnWindowOpen creates the bar's child object. The shop buttons hide
 * this window until the shop calls back. Closing ends with the window's GameObject being
 * destroyed.
 */
using System;
using UnityEngine;

public class BaseWindow : MonoBehaviour
{
    private GameObject mResourcesWnd;

	public virtual bool ResourcesWnd
    {
        get
        {
            return false;
        }
    }

    public virtual string Name
    {
        get
        {
            return "返回";
        }
    }

    public virtual void HandleReopen()
    {
        // Unity's overloaded comparison makes this false for a destroyed window, so a late
        // callback from the shop does nothing.
        if (this != null)
        {
            NGUITools.SetActive(this.gameObject, true);
            this.OnWindowResetOpen();
        }
    }

    public virtual void OnWindowResetOpen()
    {
    }

    public virtual void UpdateResources(PlayerData data)
    {
        if (!ResourcesWnd)
            return;

        // Labels are looked up by child path on every call. The click handlers are reassigned each
        // time, replacing the earlier ones rather than stacking them.
        var goldLabel = mResourcesWnd.transform.GetComponent<UILabel>("ButtonGold/LabelGold");
        goldLabel.text = data.Gold.ToString();
        var gemLabel = mResourcesWnd.transform.GetComponent<UILabel>("ButtonRecharge/LabelGem");
        gemLabel.text = data.Gem.ToString();

        UIEventListener.Get(mResourcesWnd.transform.Find("ButtonGold").gameObject).onClick = OpenBuyGoldWnd;
        UIEventListener.Get(mResourcesWnd.transform.Find("ButtonRecharge").gameObject).onClick = OpenRechargeWnd;
    }

    public virtual void OpenBuyGoldWnd(GameObject sender)
    {
        NGUITools.SetActive(this.gameObject, false);
        // HandleReopen is passed as the shop's callback; when invoked, it reactivates this window
        // and runs OnWindowResetOpen.
        Window<ShopWnd>.Open(new Action(this.HandleReopen)).Bind(EShopWnd.GOLD);
    }

    public virtual void OpenRechargeWnd(GameObject sender)
    {
        NGUITools.SetActive(this.gameObject, false);
        Window<ShopWnd>.Open(new Action(this.HandleReopen)).Bind(EShopWnd.GEM);
    }

    public virtual void OnClickClose(GameObject sender)
    {
    }

    public void OnWindowOpen()
    {
        if (ResourcesWnd)
        {
            GameObject obj = Resources.Load<GameObject>("ResourcesWnd");

            if (!obj)
            {
                Debug.LogError("BaseWindow: 找不到预设体[ResourcesWnd]");
                return;
            }

            mResourcesWnd = NGUITools.AddChild(this.gameObject, obj);

            this.UpdateResources(Singleton<PlayerDataManager>.Instance.Data);
            // The bar's panel is drawn 3 above the window's own panel, so window depth 10 gives
            // bar depth 13.
            mResourcesWnd.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 3;
        }
    }

    public void OnWindowClose()
    {
        var tween = this.gameObject.GetComponent<WindowTween>();
        // With no tween, or with time scale at 0, the window is destroyed immediately; otherwise
        // destruction waits for the reverse tween to finish.
        if (tween != null && Time.timeScale > 0)
        {
            tween.PlayReverse();

            tween.OnFinishedHandler = () =>
            {
                this.DestroyWindow();
            };
        }
        else
        {
            this.DestroyWindow();
        }
    }

    private void DestroyWindow()
    {
        NGUITools.Destroy(this.gameObject);
    }
}
