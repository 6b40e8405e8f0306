/*
 * Callback methods that update the UI: the login-named call refreshes an open ShopWnd, the restore
 * call reports success, and the logout-named call finishes a movie on the first matching open
 * window.
 */
using UnityEngine;
using System;


public class TBCBMessage : MonoBehaviour
{

	public void TBLoginStrCallBack(string sessionID)
	{
		Debug.LogError(" TBLoginStrCallBack sessionID=="+sessionID);
		if(Window<ShopWnd>.Exist)Window<ShopWnd>.Instance.BindBuyDone();	
	}

	public void TBRestoreCallBack(string gotlist)
	{
		// The list is ';'-separated; every entry but the last gets its fifth '.' field, so
		// "a.b.c.d.e;" yields the single id "e", and empty entries stay null.
		string[] restoreIDS = gotlist.Split(';');
		int restoreLen = restoreIDS.Length;
		Debug.Log("000car_restoreIDS---len=" + restoreLen);
		int k;
		for (k = 0; k < restoreLen; k++)
		{
		    Debug.Log("000car_restoreIDS="+restoreIDS[k]+"k=="+k);
		}
		Debug.Log("aaaa----");
		String[] restoreIds=new String[restoreLen-1];
		for(int i=0;i<restoreIds.Length;i++){
			if(!(restoreIDS[i].Equals(string.Empty))){
				restoreIds[i] = restoreIDS[i].Split('.')[4];
				Debug.Log("111ids="+restoreIds[i]+"k=="+i);
			}
		}
		Debug.Log("bbbbb----");
        Window<MessageWnd>.Open().SetMessage("提示", "恢复成功", EMessageStyle.OK);
	}

	public void TBLogoutCallBack()
	{
		Debug.LogError("TBLogoutCallBack logout====");
        // Only the first existing window in this order is told the movie is done.
        if (Singleton<PlayerDataManager>.Instance.RequestMovie())
        {
            if (Window<SceneReviveWnd>.Exist) Window<SceneReviveWnd>.Instance.BindMovieDone();
            else if (Window<FirstChargeWnd>.Exist) Window<FirstChargeWnd>.Instance.BindMovieDone();
            else if (Window<SceneBuyItemWnd>.Exist) Window<SceneBuyItemWnd>.Instance.BindMovieDone(); 
            else if (Window<QuestDoubleWnd>.Exist) Window<QuestDoubleWnd>.Instance.BindMovieDone();
            else if (Window<FightLoseWnd>.Exist) Window<FightLoseWnd>.Instance.BindMovieDone();
        }
	}

}
