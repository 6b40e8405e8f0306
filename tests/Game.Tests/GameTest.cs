using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host does, from the Startup scene, with a fresh data folder.
public abstract class GameTest : IDisposable
{
	protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "carchase-test-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> Logs = new List<string>();

	protected GameTest()
	{
		EngineHost.Reset();
		Assembly game = typeof(MainScript).Assembly;
		foreach (Type type in game.GetTypes())
		{
			for (Type t = type.BaseType; t != null; t = t.BaseType)
				if (t.IsGenericType && !t.ContainsGenericParameters && t.GetGenericTypeDefinition() == typeof(Singleton<>))
					t.GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			if (typeof(BaseWindow).IsAssignableFrom(type))
			{
				Type window = typeof(Window<>).MakeGenericType(type);
				window.GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				window.GetField("OnClose").SetValue(null, null);
			}
		}
		EndlessLevel.StartHandler = null;
		Directory.CreateDirectory(DataFolder);
		EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		EngineHost.DataPath = DataFolder;
		EngineHost.Log = line => Logs.Add(line);
		Scenes.Register();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Directory.Delete(DataFolder, true);
	}

	// Startup scene → main screen, as `dotnet run --project host` does.
	protected void StartGame()
	{
		SceneManager.LoadScene("Startup");
		EngineHost.Advance(1f);
	}

	protected static PlayerData Data => Singleton<PlayerDataManager>.Instance.Data;

	// The SDK's callbacks arrive on the Startup scene's Main Script.
	protected static TBCBMessage Sdk => MainScript.Instance.GetComponent<TBCBMessage>();

	// Quest 1 (and the given quests) done, then the main screen's endless button.
	protected static void OpenRun(params int[] quests)
	{
		Data.Quest.Add(1);
		Data.Quest.AddRange(quests);
		Do("click InGameMainWnd/AnchorBottom/ButtonEndless");
	}

	protected static void StartRun(params int[] quests)
	{
		OpenRun(quests);
		Do("click FightMainWnd/AnchorBottomRightBotton/ButtonFire");
	}

	// A host command (`click <path>`, `wait 2`, `trigger Money`, ...); fails the test when the host refuses it.
	protected static void Do(string command)
	{
		string error = Program.Run(command);
		Assert.True(error == null, command + ": " + error);
	}

	protected static GameObject UI(string path)
	{
		GameObject go = Program.FindUI(path);
		Assert.True(go != null, "no " + path);
		return go;
	}

	protected static string Text(string path) => UI(path).GetComponent<UILabel>().text;

	protected static bool Shown(string path)
	{
		GameObject go = Program.FindUI(path);
		return go != null && go.activeInHierarchy;
	}

	protected static string Screen() => string.Join("\n", Program.Show(false));
}
