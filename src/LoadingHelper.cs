/*
 * Switches scenes by LevelSetup ID. LoadScene shows LoadingWnd, closes the other windows, clears
 * units and both pools, then loads the row's scene and waits for sceneLoaded. OnSceneLoaded opens
 * the window for chest and cars scenes, lets the current BaseLevel finish loading, and closes
 * LoadingWnd. The chosen row is kept in a static field between the two calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 切换场景: 显示 LoadingWnd, 关闭其他界面, 清理单位和缓存池
/// </summary>
public static class LoadingHelper
{
	private static LevelSetup mLevelSetup;

	public static void LoadScene(int sceneId)
	{
		mLevelSetup = Singleton<LevelSetupManager>.Instance.GetItem(sceneId);

		Window<LoadingWnd>.Open();
		Window<LoadingWnd>.CloseAll(true);

		Singleton<UnitManager>.Instance.Clear();
		PoolPrefabHelper.Clear();
		PoolUnitHelper.Clear();

		// Removing before adding keeps a single subscription when LoadScene is called again before
		// the last load finished.
		SceneManager.sceneLoaded -= OnSceneLoaded;
		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.LoadScene(mLevelSetup.Scene);
	}

	/// 加载完成: 打开场景界面(主场景和关卡由关卡类打开), 关闭 LoadingWnd
	private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// Unsubscribes first so the handler runs only for this load.
		SceneManager.sceneLoaded -= OnSceneLoaded;

		switch ((ESceneType)mLevelSetup.Type)
		{
			case ESceneType.CHEST:
				Window<ChestWnd>.Open();
				break;
			case ESceneType.CARS:
				Window<CarsWnd>.Open();
				break;
		}

		if (BaseLevel.Instance != null)
			BaseLevel.Instance.OnLoadingFinished();

		Window<LoadingWnd>.Close();
	}
}
