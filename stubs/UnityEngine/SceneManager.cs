// Stands in for Unity's engine scene management: scenes are built by the host's registered builders.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string mName;
		internal Scene(string name) { mName = name; }
		public string name => mName;
		public bool isLoaded => !string.IsNullOrEmpty(mName);
		public bool IsValid() => !string.IsNullOrEmpty(mName);
		public override string ToString() => mName;
	}

	public static class SceneManager
	{
		internal static string sActive = "";
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => new Scene(sActive);
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>
		/// The mode argument is ignored in this stub, so Additive acts as Single; Unity keeps the
		/// scenes already loaded for Additive.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (!EngineHost.HasScene(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			EngineHost.sPendingScene = sceneName;
		}
		internal static void RaiseLoaded(string name)
		{
			try { sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single); }
			catch (Exception e) { EngineHost.LogException(e); }
		}
	}
}
