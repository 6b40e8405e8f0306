/*
 * Thin static facade whose methods each forward their arguments unchanged to TBSdkConector and
 * return its result where there is one.
 */
using UnityEngine;

public class TBGameSDK : MonoBehaviour {

	static int appid = 0;
	
	/// <summary>
	/// Sets the receiver object name "Main Script" before passing appid to the connector's init
	/// call.
	/// </summary>
	public static void init()
	{	
		TBSdkConector.U3D_SetUnityReceiver ("Main Script");
		TBSdkConector.U3D_TBInit (appid);
	}
	
	public static void login()
	{
		TBSdkConector.U3D_TBLogin ();	
	}

	public static void logout(string achieveid,double percent)
	{
		TBSdkConector.U3D_TBlogout (achieveid,percent);	
	}

	/// <summary>
	/// amout and extInfo are passed through without any checks.
	/// </summary>
	public static void paysdk(int amout,string extInfo)
	{
		TBSdkConector.U3D_TB_doPay (amout,extInfo);	
	}
	
	public static void switch_accout()
	{
		TBSdkConector.U3D_TBSwitchAccount ();
	}


	public static bool getloginstate()
	{
		return TBSdkConector.U3D_LoginState ();
	}

	public static void do_inpurchase(string product_id)
	{
		TBSdkConector.U3D_do_inpurchase(product_id);
	}

	public static void do_restore()
	{
		TBSdkConector.U3D_RestoreBuy ();
	}

	public static bool unity_ads_play()
	{
		return TBSdkConector.U3D_TBAdsCanPlay ();
	}
	
	public static void do_admob_request()
	{
		TBSdkConector.U3D_do_AdmobRequest ();
	}	

	public static void do_umeng_level(string level_id,bool startOrfinish)
	{
		TBSdkConector.U3D_TBUmengLevel (level_id,startOrfinish);
	}

	public static void do_admob_backTofront()
	{
		TBSdkConector.U3D_do_admob_backTofront ();
	}

	public static void do_apple_remark()
	{
		TBSdkConector.U3D_do_AppleRemark ();
	}

}
