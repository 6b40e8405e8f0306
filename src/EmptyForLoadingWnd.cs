/*
 * Shows a waiting overlay whose tip label steps through three messages at ten-second intervals;
 * after thirty seconds it closes itself and opens an OK-only timeout message.
 */
using UnityEngine;
using System.Collections;

public class EmptyForLoadingWnd : BaseWindow
{
	private UILabel mLabelTip;

	private void Start()
	{
		mLabelTip = transform.GetComponent<UILabel>("LabelTip");
		StartCoroutine("WaitForCallBack");
	}

	private IEnumerator WaitForCallBack()
	{
		mLabelTip.text = "请稍候...";
		yield return new WaitForSeconds(10f);

		mLabelTip.text = "正在努力连接中...";
		yield return new WaitForSeconds(10f);

		mLabelTip.text = "正在做最后尝试...";
		yield return new WaitForSeconds(10f);

		Window<EmptyForLoadingWnd>.Close();
		Window<MessageWnd>.Open().SetMessage("超时", "请求超时!请稍候重试?", EMessageStyle.OK);
	}
}
