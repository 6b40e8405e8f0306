/*
 * Exposes static wrappers that forward game requests for setup, login, payment, in-app purchase,
 * restore, ad checks, level events and rating prompts to native functions linked into the player.
 * Each public method checks Application.platform and calls its native counterpart only when not
 * running in the macOS Unity editor; there it does nothing or returns a fixed fallback. The class
 * holds no state of its own.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class TBSdkConector
{
	
	/// <summary>
	/// The "__Internal" library name makes each extern resolve to a function linked into the app
	/// binary itself, not a separately loaded library.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void LsSetUnityReceiver(string rec_name);
	
	[DllImport("__Internal")]
	private static extern void LsTBInit(int appId);
	
	[DllImport("__Internal")]
	private static extern void LsTBLogin();
   
	[DllImport("__Internal")]
	private static extern void LsTB_doPay(int amout, string extInfo);


	
	[DllImport("__Internal")]
	private static extern void LsTBLoginOut(string achieveId, double percent);
	
	[DllImport("__Internal")]
	private static extern bool LsTBloginState();
	
	[DllImport("__Internal")]
	private static extern int LsTBSWITCHACCOUNT();
	
	
	[DllImport("__Internal")]
	private static extern void LsTBDoPurChase(string product_id);
	
	[DllImport("__Internal")]
	private static extern void LsTBRestoreBuy();
	
	[DllImport("__Internal")]
	private static extern bool LsTBAdsCanPlay();
   
	[DllImport("__Internal")]
	private static extern void LsTB_doUMengLevel(string level_id, bool startOrfinish);
	
	[DllImport("__Internal")]
	private static extern void LsTB_doAppleRemark();
	
	[DllImport("__Internal")]
	private static extern void LsTB_doAdmobRequest();
	
	[DllImport("__Internal")]
	private static extern void LsTB_do_admob_backTofront();

	
	/// <summary>
	/// Forwards the name the native side is given for messages back into Unity; in the macOS editor
	/// nothing is registered.
	/// </summary>
	public static void U3D_SetUnityReceiver(string rec_name)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsSetUnityReceiver(rec_name);
		}	
		
	}

	public static void U3D_TBInit(int appid)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTBInit(appid);

		}	
		
	}
		
	public static void U3D_TBLogin()
	{		
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTBLogin();

		}
		
	}
	
	/// <summary>
	/// Amount and extInfo pass through unchanged, with no checks on the C# side.
	/// </summary>
	public static void U3D_TB_doPay(int amout,string extInfo)
	{
		
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTB_doPay(amout,extInfo);
		}

	}

    public static void U3D_TBlogout(string achieveId, double percent)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTBLoginOut(achieveId, percent);
		}
    }

    /// <summary>
    /// In the macOS editor this reports false, so callers see a logged-out state without touching
    /// native code.
    /// </summary>
    public static bool U3D_LoginState()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
		{
			return LsTBloginState();
		}
		else
		{
			return false;
		}
    }

    /// <summary>
    /// The editor fallback is 0, whatever the native call would otherwise return.
    /// </summary>
    public static int U3D_TBSwitchAccount()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
		{
			return LsTBSWITCHACCOUNT();
		}
		else
		{
			return 0;
		}
    }

    public static void U3D_do_inpurchase(string product_id)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
		{
			 LsTBDoPurChase(product_id);
		}
    }

    public static void U3D_RestoreBuy()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
		{
			 LsTBRestoreBuy();
		}
    }

    /// <summary>
    /// Returning false in the editor makes callers treat ads as unavailable while testing there.
    /// </summary>
    public static bool U3D_TBAdsCanPlay()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
		{
			return LsTBAdsCanPlay();
		}else
		{
			return false;
		}
    }
   
	public static void U3D_TBUmengLevel(string level_id, bool startOrfinish)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTB_doUMengLevel(level_id,startOrfinish);
		}
	}

    public static void U3D_do_AppleRemark()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTB_doAppleRemark();
		}

    }
	
	
	public static void U3D_do_AdmobRequest()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTB_doAdmobRequest();
		}
	}
	
	
	/// <summary>
	/// Like the other void wrappers, this is a no-op in the macOS editor.
	/// </summary>
	public static void U3D_do_admob_backTofront()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			LsTB_do_admob_backTofront();
		}
	}
}
