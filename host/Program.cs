/*
 * Runs the game without a window, driven by one command per line on standard input. Main picks a
 * data folder, registers the scene builders, loads Startup, advances one second and prints the
 * full UI tree before reading commands. Run either returns an error message or acts on a key, a UI
 * object or the physics, and then advances the engine by SettleTime. Show and Walk flatten the
 * active windows under WindowsRoot.UI into lines, and Main prints the difference between the flat
 * listing before and after each command. FindUI resolves the same slash paths that Show prints,
 * using Name to tell same-named siblings apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's part for the game: loads the Startup scene, runs frames, and takes commands from standard input.
public static class Program
{
	/// <summary>
	/// Seconds of game time advanced after each acting command, so the game can react before the
	/// next listing; Run and Touch both use it.
	/// </summary>
	const float SettleTime = 0.2f;

	public static void Main(string[] args)
	{
		// The default folder is .carchase in the user profile; each --data pair overwrites it, so
		// with several pairs the last one wins.
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carchase");
		// The i + 1 bound means a trailing --data with no value after it is ignored.
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") data = args[i + 1];
		Directory.CreateDirectory(data);
		EngineHost.DataPath = data;
		EngineHost.Log = line => Console.WriteLine(line);
		// Registers the scene builders before loading Startup, which is one of them.
		Scenes.Register();
		SceneManager.LoadScene("Startup");
		// One second lets Startup wake and run before the first listing is printed.
		EngineHost.Advance(1f);
		Console.WriteLine(string.Join("\n", Show(true)));

		string command;
		while ((command = Console.ReadLine()) != null)
		{
			command = command.Trim();
			// Blank lines and lines starting with # are skipped without being echoed.
			if (command.Length == 0 || command.StartsWith("#")) continue;
			Console.WriteLine("> " + command);
			if (command == "quit") break;
			// The flat listing is taken before the command so the change can be diffed afterwards.
			List<string> before = Show(false);
			try
			{
				// Run returns null on success; a returned message or a thrown exception is printed
				// as an error and skips the diff.
				string error = Run(command);
				if (error != null)
				{
					Console.WriteLine("error: " + error);
					continue;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
				continue;
			}
			// show has already printed the full tree, so no diff follows it.
			if (command == "show") continue;
			List<string> after = Show(false);
			// Except is a set difference, so duplicate lines collapse and a line that only moves
			// does not appear; removed lines print first with "- ", then added lines with "+ ",
			// and "(no change)" when both are empty.
			var gone = before.Except(after).Select(l => "- " + l);
			var come = after.Except(before).Select(l => "+ " + l);
			Console.WriteLine(string.Join("\n", gone.Concat(come).DefaultIfEmpty("(no change)")));
		}
	}

	public static string Run(string command)
	{
		// The first word is the verb and everything after the first space, trimmed, is its
		// argument; "press Shop/Buy down" gives the verb press and the rest "Shop/Buy down".
		string[] parts = command.Split(' ', 2);
		string rest = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "show":
				Console.WriteLine(string.Join("\n", Show(true)));
				return null;
			case "wait":
				float seconds;
				// Invariant culture makes "0.5" parse the same under every locale; unparsable,
				// zero or negative seconds give the usage message.
				if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds <= 0)
					return "wait <seconds>";
				EngineHost.Advance(seconds);
				return null;
			case "key":
				string[] key = rest.Split(' ');
				KeyCode code;
				// Needs exactly two words, a KeyCode name and down or up, as in "key Space down";
				// this Enum.TryParse overload is case-sensitive.
				if (key.Length != 2 || !Enum.TryParse(key[0], out code) || (key[1] != "down" && key[1] != "up"))
					return "key <KeyCode> down|up";
				EngineHost.SetKey(code, key[1] == "down");
				break;
			case "click":
			case "press":
			case "center":
				string path = rest;
				bool down = true;
				if (parts[0] == "press")
				{
					// The state is taken after the last space so the path may itself contain
					// spaces; with no space the state is empty and the usage message returns
					// before Substring could get -1.
					int space = rest.LastIndexOf(' ');
					string state = space < 0 ? "" : rest.Substring(space + 1);
					if (state != "down" && state != "up") return "press <path> down|up";
					path = rest.Substring(0, space);
					down = state == "down";
				}
				GameObject go = FindUI(path);
				if (go == null) return "no such object: " + path;
				// FindUI can return an inactive object when no active match exists, so hidden
				// objects are refused here.
				if (!go.activeInHierarchy) return "hidden: " + path;
				Collider collider = go.GetComponent<Collider>();
				// A disabled collider blocks click and press but not center, which acts on the
				// surrounding grid.
				if (parts[0] != "center" && collider != null && !collider.enabled) return "collider off: " + path;
				if (parts[0] == "click") UICamera.Notify(go, "OnClick", null);
				else if (parts[0] == "press") UICamera.Notify(go, "OnPress", down);
				else
				{
					// The search starts at the parent, so a UICenterOnChild on the object itself
					// is not used, only the nearest one from the parent upward.
					UICenterOnChild center = go.transform.parent != null ? go.transform.parent.GetComponentInParent<UICenterOnChild>() : null;
					if (center == null) return "not in a centring grid: " + path;
					center.CenterOn(go.transform);
				}
				break;
			case "trigger":
			case "collide":
				// Touch advances the engine itself, so these verbs return directly instead of
				// reaching the shared settle step below.
				return Touch(rest, parts[0] == "trigger");
			default:
				return "unknown command: " + parts[0];
		}
		// Only key, click, press and center reach this point; show and wait have already returned.
		EngineHost.Advance(SettleTime);
		return null;
	}

	// The physics engine's report: one collider (by default the local player's) touches the nearest scene object of
	// a name; both sides hear of it.
	static string Touch(string names, bool trigger)
	{
		LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;
		if (player == null || player.UnitInfo == null) return "no local player";
		string[] name = names.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (name.Length == 0 || name.Length > 2) return "trigger|collide <object> [<other>]";
		// With one name, the local player's first child collider is one side; with two, the second
		// name is resolved nearest to the player and becomes that side, so "collide Tree" touches
		// the player with the nearest Tree.
		Collider own = name.Length > 1 ? Nearest(name[1], player.UnitInfo.transform.position) : player.UnitInfo.GetComponentInChildren<Collider>();
		if (own == null) return "no such object with a collider: " + name[1];
		// The first name is searched nearest to the chosen collider, not nearest to the player.
		Collider other = Nearest(name[0], own.transform.position);
		if (other == null) return "no such object with a collider: " + name[0];
		// Both sides hear of it, the other object first, each getting the opposite collider as its
		// argument.
		Deliver(other, own, trigger);
		Deliver(own, other, trigger);
		EngineHost.Advance(SettleTime);
		return null;
	}

	static Collider Nearest(string name, Vector3 at)
	{
		// Matches active objects with a collider whose name is exact or the name plus "(Clone)";
		// OrderBy is stable, so equally distant objects keep walk order.
		GameObject target = All().Where(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)") && g.GetComponent<Collider>() != null)
			.OrderBy(g => Vector3.Distance(g.transform.position, at)).FirstOrDefault();
		return target != null ? target.GetComponent<Collider>() : null;
	}

	static void Deliver(Collider to, Collider from, bool trigger)
	{
		if (to == null || !to.gameObject.activeInHierarchy) return;
		// Triggers receive the other Collider, while collisions receive a Collision built from it,
		// matching each message's argument type.
		object arg = trigger ? (object)from : new Collision(from);
		string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
		to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		// The message is repeated on the owning Rigidbody's object when that is a different,
		// active object; when the collider sits on the body itself it is sent only once.
		Rigidbody body = to.GetComponentInParent<Rigidbody>();
		if (body != null && body.gameObject != to.gameObject && body.gameObject.activeInHierarchy)
			body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	static IEnumerable<GameObject> All()
	{
		// Roots and children are pushed in reverse so they pop in hierarchy order, depth first;
		// inactive objects are yielded too and callers filter them.
		var stack = new Stack<Transform>(EngineHost.RootObjects.Select(g => g.transform).Reverse());
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
		}
	}

	// Names as show prints them: a second sibling of the same name is "name#2".
	static string Name(Transform t)
	{
		// Root objects never get a suffix.
		if (t.parent == null) return t.name;
		int same = 0, index = 0;
		for (int i = 0; i < t.parent.childCount; i++)
		{
			Transform c = t.parent.GetChild(i);
			if (c.name != t.name) continue;
			same++;
			if (c == t) index = same;
		}
		// The first of a name keeps it plain and later ones get their position among same-named
		// siblings only; children A, B, A give A, B, A#2.
		return same > 1 && index > 1 ? t.name + "#" + index : t.name;
	}

	/// <summary>
	/// Follows slash-separated parts down from WindowsRoot.UI, matching each part against the name
	/// Show prints or that name with "(Clone)" removed. Among several matches the first active one
	/// wins, else the first inactive one, and the scan stops at the first active match.
	/// </summary>
	public static GameObject FindUI(string path)
	{
		if (WindowsRoot.UI == null) return null;
		Transform t = WindowsRoot.UI.transform;
		foreach (string part in path.Split('/'))
		{
			Transform next = null;
			for (int i = 0; i < t.childCount && (next == null || !next.gameObject.activeInHierarchy); i++)
			{
				Transform c = t.GetChild(i);
				string n = Name(c);
				if ((n == part || n.Replace("(Clone)", "") == part) && (next == null || c.gameObject.activeInHierarchy)) next = c;
			}
			// A part with no match makes the whole path fail.
			if (next == null) return null;
			t = next;
		}
		return t.gameObject;
	}

	// Each open window: its visible labels and clickable objects, as a tree (full) or as one path a line (for changes).
	public static List<string> Show(bool tree)
	{
		var lines = new List<string>();
		// Without a UI root the list is empty, even in tree mode.
		if (WindowsRoot.UI == null) return lines;
		Transform ui = WindowsRoot.UI.transform;
		// Each active child of the UI root is treated as a window at depth 0.
		for (int i = 0; i < ui.childCount; i++)
			if (ui.GetChild(i).gameObject.activeInHierarchy)
				Walk(ui.GetChild(i), Name(ui.GetChild(i)), 0, tree, lines);
		// The placeholder is only for the tree; the flat listing stays empty so diffs show plain
		// removals.
		if (tree && lines.Count == 0) lines.Add("(no window open)");
		return lines;
	}

	/// <summary>
	/// Returns whether t or any descendant produced output. A node shows if it has a non-empty
	/// label, an enabled collider or a shown descendant, or is a window root; in tree mode every
	/// shown node gets an indented name line, in flat mode only nodes with their own content and
	/// window roots get a full-path line.
	/// </summary>
	static bool Walk(Transform t, string path, int depth, bool tree, List<string> lines)
	{
		string line = "";
		UILabel label = t.GetComponent<UILabel>();
		// Newlines in label text are escaped so each entry stays on one line.
		if (label != null && !string.IsNullOrEmpty(label.text)) line += " \"" + label.text.Replace("\n", "\\n") + "\"";
		Collider collider = t.GetComponent<Collider>();
		if (collider != null && collider.enabled) line += " [click]";
		// The position is saved before recursing so the parent's line is inserted ahead of its
		// children's.
		int at = lines.Count;
		// Window roots at depth 0 are always shown, even with nothing inside.
		bool shown = line.Length > 0 || depth == 0;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (c.gameObject.activeInHierarchy && Walk(c, path + "/" + Name(c), depth + 1, tree, lines)) shown = true;
		}
		if (shown && (tree || line.Length > 0 || depth == 0))
			lines.Insert(at, tree ? new string(' ', depth * 2) + Name(t) + line : path + line);
		return shown;
	}
}
