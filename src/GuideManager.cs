/*
 * Tracks tutorial progress as a guide ID and step in PlayerPrefs and looks up the matching
 * NewGuideBase row, where a missing row means nothing to show. OnWindowOpen opens GuideWnd on a
 * window whose name matches the current step. Process moves to the next step or the next guide's
 * first step, then binds GuideWnd to an already open matching window under WindowsRoot.UI. Skip
 * jumps to the next guide.
 */
using UnityEngine;

/// <summary>
/// 新手引导: 进度存在 PlayerPrefs("Guide" 引导ID, "GuideStep" 步骤)
/// </summary>
public class GuideManager : Singleton<GuideManager>
{
	/// 当前引导步骤, 全部完成为 null
	public NewGuideBase CurrentGuide
	{
		// Both values default to 1 on a fresh install.
		get { return Singleton<NewGuideBaseManager>.Instance.GetItem(PlayerPrefs.GetInt("Guide", 1), PlayerPrefs.GetInt("GuideStep", 1)); }
	}

	/// 每个界面打开时调用: 当前步骤属于该界面则打开引导
	public void OnWindowOpen(GameObject window, string windowName)
	{
		// Ignores the guide window itself, which this method opens.
		if (windowName == "GuideWnd")
			return;

		NewGuideBase guide = CurrentGuide;
		if (guide != null && guide.Window == windowName)
			Window<GuideWnd>.Open().Bind(window);
	}

	/// 下一步, 没有则下一个引导; 其界面已打开则立即开始
	public void Process()
	{
		NewGuideBase guide = CurrentGuide;
		if (guide == null)
			return;

		// At guide 2 step 3, progress becomes (2,4) if that row exists, otherwise (3,1).
		if (Singleton<NewGuideBaseManager>.Instance.GetItem(guide.ID, guide.Step + 1) != null)
			Save(guide.ID, guide.Step + 1);
		else
			Save(guide.ID + 1, 1);

		guide = CurrentGuide;
		if (guide == null)
			return;

		Transform root = WindowsRoot.UI.transform;
		for (int index = 0; index < root.childCount; index++)
		{
			BaseWindow window = root.GetChild(index).GetComponent<BaseWindow>();
			// Matches on the window's class name and on activeSelf only.
			if (window != null && window.gameObject.activeSelf && window.GetType().Name == guide.Window)
			{
				Window<GuideWnd>.Open().Bind(window.gameObject);
				return;
			}
		}
	}

	/// 跳过当前引导
	public void Skip()
	{
		NewGuideBase guide = CurrentGuide;
		if (guide != null)
			Save(guide.ID + 1, 1);
	}

	private void Save(int id, int step)
	{
		PlayerPrefs.SetInt("Guide", id);
		PlayerPrefs.SetInt("GuideStep", step);
		PlayerPrefs.Save();
	}
}
