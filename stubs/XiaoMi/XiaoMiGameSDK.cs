// Stand-in for the XiaoMi game SDK: an ad request is logged and never filled.
using UnityEngine;

public static class XiaoMiGameSDK
{
	public static void showAds(int type, int param)
	{
		Debug.Log(string.Format("XiaoMiGameSDK.showAds({0}, {1})", type, param));
	}
}
