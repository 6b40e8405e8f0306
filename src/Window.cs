using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps at most one open window per type T, since each closed Window&lt;T&gt; has its own static
/// instance and close callback. Opening loads a Resources prefab named after T, replaces any
/// existing instance and tells GuideManager about it; closing clears the instance and fires the
/// callback once.
/// </summary>
public class Window<T> where T : BaseWindow
{
	private static T mInstance = null;
	public static T Instance
	{
		get { return mInstance; }
	}

	public static bool Exist
	{
		get { return mInstance != null; }
	}

	/// <summary>
	/// Replaced by Open(handler), left untouched by Open(), and cleared after it runs in
	/// CloseWindow.
	/// </summary>
	public static System.Action OnClose;


	public static T Open()
	{
		return OpenWindow();
	}

	public static T Open(System.Action handler)
	{
		OnClose = handler;
		return OpenWindow();
	}

	public static void Close()
	{
		if (mInstance != null)
		{
			CloseWindow();
		}
	}

	public static void Show()
	{
		if (mInstance)
		{
			ShowWindow();
		}
	}

	public static void Hide()
	{
		if (mInstance)
		{
			HideWindow();
		}
	}

	public static T OpenWindow()
	{
		// For a type outside any namespace this is just the class name, so MessageWnd loads a
		// prefab named MessageWnd.
		string resourceName = typeof(T).ToString();
		GameObject prefab = Resources.Load<GameObject>(resourceName);
		if (!prefab)
		{
			Debug.LogErrorFormat("Window: 找不到预设体[{0}]", resourceName);
			return null;
		}

		//关闭界面置为空
		if (mInstance)
		{
			NGUITools.Destroy(mInstance.gameObject);
		}

		// Added under the shared UI root; the component is added when the prefab lacks it.
		GameObject go = NGUITools.AddChild(WindowsRoot.UI, prefab);
        mInstance = go.GetComponent<T>();
		if(mInstance == null)
		{
			mInstance = go.AddComponent<T>();
		}
		Singleton<GuideManager>.Instance.OnWindowOpen(go, resourceName);
		//窗体打开
		mInstance.OnWindowOpen();
		return mInstance;
	}

	public static void CloseWindow()
	{
		// The instance is cleared before OnClose runs, so the callback already sees Exist as
		// false.
		mInstance.OnWindowClose();
		mInstance = null;
		if(OnClose != null)
		{
			OnClose();
		}
		OnClose = null;
	}

	public static void ShowWindow()
	{
		if (mInstance)
		{
			NGUITools.SetActive(mInstance.gameObject, true);
		}
	}

	public static void HideWindow()
	{
		if (mInstance)
		{
			NGUITools.SetActive(mInstance.gameObject, false);
		}
	}

	/// <summary>
	/// 关闭所有界面
	/// </summary>
	/// <param name="self">保留自己</param>
	public static void CloseAll(bool self)
	{
		Transform root = WindowsRoot.UI.transform;
		List<Transform> list = new List<Transform>();
		// Children are copied first because destroying them while indexing the root could shift
		// later indices.
		for (int index = 0; index < root.childCount; ++index)
		{
			list.Add(root.GetChild(index));
		}
		for (int index = 0; index < list.Count; ++index)
		{
			Transform transform = list[index];
			// With self true only this type's own window survives; every other child gets an
			// OnClose message before being destroyed.
			if (self && mInstance && transform == mInstance.transform) continue;
			transform.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
			NGUITools.Destroy(transform);
		}
	}

	public static void UpdateResources(PlayerData data)
	{
		// Passes the data to each direct child that has a BaseWindow; null data is ignored.
		if (data == null) return;
		Transform root = WindowsRoot.UI.transform;
		for (int index = 0; index < root.childCount; index++)
		{
			BaseWindow window = root.GetChild(index).GetComponent<BaseWindow>();
			if (window != null)
			{
				window.UpdateResources(data);
			}
		}
	}
}


public static class WindowExtensions
{
	public static void SetUserData(this GameObject gameObject, System.Object data)
	{
		UserData userData = gameObject.GetComponent<UserData>();
		if (!userData)
		{
			userData = gameObject.AddComponent<UserData>();
		}
		userData.Data = data;
	}

	public static void SetUserData<T>(this GameObject gameObject, T data)
	{
		SetUserData(gameObject, (System.Object)data);
	}


	public static T GetUserData<T>(this GameObject gameObject)
	{
		UserData userData = gameObject.GetComponent<UserData>();
		if (userData)
		{
			// A stored value of another type makes this cast throw; with no UserData component
			// default(T) is returned.
			return (T)userData.Data;
		}
		else
		{
			return default(T);
		}
	}

	public static T GetComponent<T>(this Transform transform, string path) where T : Component
	{
		Transform child = transform.Find(path);
		if (!child)
		{
			return null;
		}
		return child.GetComponent<T>();
	}
}
