// Stands in for Unity's engine loop: the host API (frames, scenes, folders, keys) and the component lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public double Due; public float Rate; }

		internal static readonly List<GameObject> sRoots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double due)> sDestroys = new List<(Object, double)>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		internal static string sPendingScene;
		static double sFixedAccum;
		static string sResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		static string sDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carchase");

		public static Action<string> Log = s => Console.Error.WriteLine(s);
		public static string ResourcesPath { get => sResourcesPath; set { sResourcesPath = value; Resources.sCache.Clear(); } }
		public static string DataPath { get => sDataPath; set { sDataPath = value; PlayerPrefs.Load(); } }
		public static GameObject[] RootObjects => sRoots.FindAll(g => !g.mDestroyed).ToArray();

		public static void RegisterScene(string name, Action build) { sScenes[name] = build; }
		internal static bool HasScene(string name) => sScenes.ContainsKey(name);
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

		public static void Advance(float seconds)
		{
			double elapsed = 0;
			do
			{
				float scale = Time.timeScale;
				Frame();
				// Each frame counts as Time.kFrame times timeScale, so the number of frames run
				// follows that constant rather than a real clock as in Unity; at timeScale 0 the
				// unscaled step still counts, so the loop ends.
				elapsed += scale > 0 ? Time.kFrame * scale : Time.kFrame;
			} while (elapsed < seconds - 1e-6);
		}

		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (var b in sBehaviours.ToArray())
				if (!b.mStarted && !b.mDestroyed && b.mEnabled && b.gameObject.activeInHierarchy) { b.mStarted = true; Call(b, "Start"); }
			sFixedAccum += Time.sDeltaTime;
			while (sFixedAccum >= Time.fixedDeltaTime - 1e-7)
			{
				sFixedAccum -= Time.fixedDeltaTime;
				Time.sInFixed = true;
				RunAll("FixedUpdate");
				Time.sInFixed = false;
				Resume(Coroutine.Wait.Fixed);
			}
			RunAll("Update");
			RunInvokes();
			Resume(Coroutine.Wait.Frame);
			RunAll("LateUpdate");
			Resume(Coroutine.Wait.EndOfFrame);
			ProcessDestroys();
			if (sPendingScene != null) LoadSceneNow();
			Input.EndFrame();
		}

		public static void Reset()
		{
			sPendingScene = null;
			foreach (var go in sRoots.ToArray()) DestroyNow(go);
			sRoots.Clear(); sBehaviours.Clear(); sDestroys.Clear(); sCoroutines.Clear(); sInvokes.Clear();
			sFixedAccum = 0;
			Input.Reset(); Time.Reset(); Resources.sCache.Clear();
			SceneManagement.SceneManager.sActive = "";
		}

		static void RunAll(string message)
		{
			foreach (var b in sBehaviours.ToArray())
				if (b.mStarted && !b.mDestroyed && b.mEnabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		static void RunInvokes()
		{
			foreach (var inv in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(inv)) continue;
				if (inv.Owner.mDestroyed) { sInvokes.Remove(inv); continue; }
				if (Time.sTime < inv.Due - 1e-6) continue;
				if (inv.Rate > 0) inv.Due += inv.Rate; else sInvokes.Remove(inv);
				var m = FindMessage(inv.Owner.GetType(), inv.Method, null);
				if (m == null || m.GetParameters().Length != 0) Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Method + " couldn't be called.");
				else Invoke(inv.Owner, m, null);
			}
		}

		static void ProcessDestroys()
		{
			while (true)
			{
				var due = new List<Object>();
				for (int i = 0; i < sDestroys.Count; i++)
					if (sDestroys[i].due <= Time.sTime + 1e-6) { due.Add(sDestroys[i].obj); sDestroys.RemoveAt(i--); }
				if (due.Count == 0) break;
				foreach (var o in due) DestroyNow(o);
			}
			sBehaviours.RemoveAll(b => b.mDestroyed);
		}

		static void LoadSceneNow()
		{
			string name = sPendingScene;
			sPendingScene = null;
			foreach (var go in sRoots.ToArray()) if (!go.mDontDestroy) DestroyNow(go);
			SceneManagement.SceneManager.sActive = name;
			try { sScenes[name](); } catch (Exception e) { LogException(e); }
			SceneManagement.SceneManager.RaiseLoaded(name);
		}

		internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
		{
			var stack = new Stack<Transform>();
			var roots = sRoots.ToArray();
			for (int i = roots.Length - 1; i >= 0; i--) stack.Push(roots[i].transform);
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				var go = t.gameObject;
				if (go.mDestroyed || !(includeInactive || go.mActiveSelf)) continue;
				yield return go;
				for (int i = t.mChildren.Count - 1; i >= 0; i--) stack.Push(t.mChildren[i]);
			}
		}

		// lifecycle
		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.mAwoken)
			{
				mb.mAwoken = true;
				sBehaviours.Add(mb);
				Call(mb, "Awake");
			}
			if (!mb.mDestroyed && mb.mEnabled && !mb.mOnEnabled && mb.gameObject.activeInHierarchy)
			{
				mb.mOnEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (!go.mInScene || go.mDestroyed) return;
			foreach (var c in go.mComponents.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.mDestroyed) AwakeAndEnable(mb);
			}
			foreach (var child in go.transform.mChildren.ToArray())
				if (child.gameObject.mActiveSelf && go.activeInHierarchy) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go.mComponents.ToArray())
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, co => true);
					if (mb.mOnEnabled) { mb.mOnEnabled = false; Call(mb, "OnDisable"); }
				}
			foreach (var child in go.transform.mChildren.ToArray())
				if (child.gameObject.mActiveSelf) Deactivate(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now == was || !go.mInScene || go.mDestroyed) return;
			if (now) Activate(go); else Deactivate(go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.mAwoken || mb.mDestroyed || !mb.gameObject.activeInHierarchy) return;
			if (mb.mEnabled && !mb.mOnEnabled) { mb.mOnEnabled = true; Call(mb, "OnEnable"); }
			else if (!mb.mEnabled && mb.mOnEnabled) { mb.mOnEnabled = false; Call(mb, "OnDisable"); }
		}

		internal static void DestroyNow(Object o)
		{
			if (o.mDestroyed) return;
			if (o is GameObject go)
			{
				if (go.mInScene && go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				go.transform.SetParentRaw(null);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				c.gameObject.mComponents.Remove(c);
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, co => true);
					if (mb.mOnEnabled) { mb.mOnEnabled = false; Call(mb, "OnDisable"); }
					if (mb.mAwoken) Call(mb, "OnDestroy");
				}
				c.mDestroyed = true;
			}
			else o.mDestroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.mComponents.ToArray())
				if (c is MonoBehaviour mb && mb.mAwoken && !mb.mDestroyed) Call(mb, "OnDestroy");
			foreach (var child in go.transform.mChildren.ToArray()) DestroyTree(child.gameObject);
			foreach (var c in go.mComponents)
			{
				c.mDestroyed = true;
				if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
			}
			go.mDestroyed = true;
		}

		// messages
		static readonly Dictionary<(Type, string), MethodInfo[]> sMethods = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type type, string name)
		{
			if (sMethods.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && list.Count == 0; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			return sMethods[(type, name)] = list.ToArray();
		}

		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			MethodInfo none = null, one = null;
			foreach (var m in Methods(type, name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) none = none ?? m;
				else if (value == null || ps[0].ParameterType.IsInstanceOfType(value)) one = one ?? m;
			}
			return value != null ? one ?? none : none ?? one;
		}

		internal static void Call(MonoBehaviour mb, string message)
		{
			foreach (var m in Methods(mb.GetType(), message))
				if (m.GetParameters().Length == 0) { Invoke(mb, m, message); return; }
		}

		internal static bool CallMessage(MonoBehaviour mb, string name, object value)
		{
			var m = FindMessage(mb.GetType(), name, value);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			Invoke(mb, m, name, args);
			return true;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, string coroutineName, object[] args = null)
		{
			try
			{
				if (m.Invoke(mb, args) is IEnumerator e) StartCoroutine(mb, e, coroutineName);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (Exception e) { LogException(e); }
		}

		internal static void LogException(Exception e) { Log?.Invoke("[error] " + e); }

		// coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (mb.mDestroyed || !mb.gameObject.mInScene || !mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(mb, routine, method);
			sCoroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.mDone)
			{
				var top = co.mStack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); Finish(co); return; }
				if (co.mDone) return;
				if (!moved)
				{
					co.mStack.Pop();
					if (co.mStack.Count == 0) Finish(co);
					continue;
				}
				co.mFrame = Time.frameCount;
				switch (top.Current)
				{
					case IEnumerator inner: co.mStack.Push(inner); continue;
					case Coroutine other:
						if (other.mDone) continue;
						co.mWait = Coroutine.Wait.Routine; co.mOn = other; return;
					case WaitForSeconds w: co.mWait = Coroutine.Wait.Seconds; co.mUntil = Time.sTime + w.mSeconds; return;
					case WaitForEndOfFrame _: co.mWait = Coroutine.Wait.EndOfFrame; return;
					case WaitForFixedUpdate _: co.mWait = Coroutine.Wait.Fixed; return;
					default: co.mWait = Coroutine.Wait.Frame; return;
				}
			}
		}

		static void Finish(Coroutine co) { co.mDone = true; sCoroutines.Remove(co); }

		static void Resume(Coroutine.Wait phase)
		{
			foreach (var co in sCoroutines.ToArray())
			{
				if (co.mDone) continue;
				if (co.mOwner.mDestroyed || !co.mOwner.gameObject.activeInHierarchy) { Finish(co); continue; }
				bool ready;
				switch (co.mWait)
				{
					case Coroutine.Wait.Frame: ready = phase == Coroutine.Wait.Frame && co.mFrame < Time.frameCount; break;
					case Coroutine.Wait.Seconds: ready = phase == Coroutine.Wait.Frame && co.mFrame < Time.frameCount && Time.sTime >= co.mUntil - 1e-6; break;
					case Coroutine.Wait.Routine: ready = phase == Coroutine.Wait.Frame && co.mOn.mDone; break;
					default: ready = co.mWait == phase; break;
				}
				if (ready) Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (var co in sCoroutines.ToArray()) if (co.mOwner == (object)mb && match(co)) Finish(co);
		}
	}
}
