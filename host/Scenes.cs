/*
 * Builds each scene's objects in code: Register hands EngineHost one builder per scene name, and
 * the names passed to SceneManager.LoadScene pick them. Startup holds the UI roots and the Main
 * Script; Main and Level share one layout that differs only in the GameLevel subclass, while Chest
 * and Cars hold a camera. Each builder creates its roots inactive, adds components, and activates
 * the roots last.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.ImageEffects;

// What each scene file would hold: the host builds these objects when the game loads a scene.
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Startup", () =>
		{
			GameObject root = Inactive("WindowsRoot", null);
			Inactive("UI", root.transform).AddComponent<Camera>();
			Inactive("HUD", root.transform);
			root.AddComponent<WindowsRoot>();
			GameObject main = Inactive("Main Script", null);
			MainScript script = main.AddComponent<MainScript>();
			// These fields are set while the object is still inactive, before MainScript's Awake
			// and Start run.
			script.ShowCarInfo = true;
			script.AudioMixers = new AudioMixer();
			main.AddComponent<TBCBMessage>();
			Activate(root, main);
		});
		EngineHost.RegisterScene("Main", () => Level<EndlessLevel>());
		EngineHost.RegisterScene("Level", () => Level<QuestLevel>());
		EngineHost.RegisterScene("Chest", () =>
		{
			GameObject machine = Inactive("ChouJiangJi", null);
			machine.AddComponent<Animator>();
			Activate(machine, CameraControl(false));
		});
		EngineHost.RegisterScene("Cars", () => Activate(CameraControl(false)));
	}

	static void Level<T>() where T : GameLevel
	{
		GameObject light = Inactive("Directional light", null);
		light.AddComponent<Light>();
		GameObject world = Inactive("ProceduralWorld", null);
		world.AddComponent<ProceduralWorld>();
		GameObject level = Inactive("Level", null);
		level.AddComponent<T>();
		// Roots are activated in the listed order, with the level root last.
		Activate(light, CameraControl(true), world, level);
	}

	static GameObject CameraControl(bool controller)
	{
		GameObject camera = Inactive("CameraControl", null);
		// Tagged MainCamera so Camera.main finds it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (controller)
			camera.AddComponent<Controller>();
		camera.AddComponent<Grayscale>();
		return camera;
	}

	// Objects are made inactive and woken together, so every Awake finds the whole scene.
	static GameObject Inactive(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// Children stay active themselves; they sleep through their inactive root and wake with
		// it.
		if (parent != null)
			go.transform.parent = parent;
		else
			go.SetActive(false);
		return go;
	}

	static void Activate(params GameObject[] objects)
	{
		foreach (GameObject go in objects)
			go.SetActive(true);
	}
}
