/*
 * Shows one localized tip, chosen at random from LoadingManager's items, when the loading window
 * wakes.
 */
using UnityEngine;

public class LoadingWnd : BaseWindow
{
	private UILabel mLabelTip;

	private void Awake()
	{
		mLabelTip = transform.GetComponent<UILabel>("AnchorBottom/LabelTip");
		Loading[] all = Singleton<LoadingManager>.Instance.GetAllItem();
		mLabelTip.text = Localization.Get(all[Random.Range(0, all.Length)].Dec);
	}
}
