// Stands in for Unity's engine GameObject: components, activation, tags, layers, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true, mInScene, mDontDestroy;
		Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { EngineHost.sRoots.Add(this); }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			mInScene = inScene;
			mTransform = new Transform { mGameObject = this };
			mComponents.Add(mTransform);
		}

		public Transform transform => mTransform;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => mActiveSelf;
		public bool activeInHierarchy => mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy);
		/// <summary>
		/// Any string is compared directly here, so an undefined tag simply gives false; Unity
		/// instead reports an error when the tag is not defined in the project.
		/// </summary>
		public bool CompareTag(string t) => tag == t;
		public UnityEngine.SceneManagement.Scene scene => new UnityEngine.SceneManagement.Scene(mInScene ? (mDontDestroy ? "DontDestroyOnLoad" : SceneManagement.SceneManager.sActive) : "");

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			EngineHost.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return mTransform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt).mAutoAdded = true;
			var c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			if (mInScene && activeInHierarchy && c is MonoBehaviour mb) EngineHost.AwakeAndEnable(mb);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in mComponents) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() => Collect<T>(false, true, false).ToArray();
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(Collect<T>(false, true, false)); }
		public Component[] GetComponents(Type type) => Collect<Component>(false, true, false, type).ToArray();
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) { var l = Collect<T>(true, includeInactive, true); return l.Count > 0 ? l[0] : default(T); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { var l = Collect<Component>(true, includeInactive, true, type); return l.Count > 0 ? l[0] : null; }
		public T[] GetComponentsInChildren<T>() => Collect<T>(true, false, false).ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(true, includeInactive, false).ToArray();
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(Collect<T>(true, includeInactive, false)); }
		public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
		public T GetComponentInParent<T>(bool includeInactive) { var l = CollectUp<T>(includeInactive, true); return l.Count > 0 ? l[0] : default(T); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => CollectUp<T>(includeInactive, false).ToArray();

		List<T> Collect<T>(bool children, bool includeInactive, bool first, Type type = null)
		{
			var result = new List<T>();
			CollectInto(this, children, includeInactive, first, type ?? typeof(T), result);
			return result;
		}
		static void CollectInto<T>(GameObject go, bool children, bool includeInactive, bool first, Type type, List<T> result)
		{
			if (includeInactive || go.activeInHierarchy)
				foreach (var c in go.mComponents)
					if (type.IsInstanceOfType(c)) { result.Add((T)(object)c); if (first) return; }
			if (!children) return;
			foreach (var child in go.mTransform.mChildren.ToArray())
			{
				CollectInto(child.gameObject, true, includeInactive, first, type, result);
				if (first && result.Count > 0) return;
			}
		}
		List<T> CollectUp<T>(bool includeInactive, bool first)
		{
			var result = new List<T>();
			for (Transform t = mTransform; t != null; t = t.mParent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					foreach (var c in t.gameObject.mComponents)
						if (c is T tc) { result.Add(tc); if (first) return result; }
			return result;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (var c in mComponents.ToArray())
					if (c is MonoBehaviour mb && !mb.mDestroyed) found |= EngineHost.CallMessage(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int i = path.IndexOf('/');
				foreach (var r in EngineHost.sRoots)
					if (!r.mDestroyed && r.activeInHierarchy && r.name == path.Substring(0, i))
					{
						var t = r.mTransform.Find(path.Substring(i + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (var go in EngineHost.AllObjects(false)) if (go.name == name) return go;
			return null;
		}
		/// <summary>
		/// An undefined tag only finds nothing here and returns null; Unity throws a UnityException
		/// when the tag is not defined in the project, and that also holds for
		/// FindGameObjectWithTag and FindGameObjectsWithTag.
		/// </summary>
		public static GameObject FindWithTag(string tag) { foreach (var go in EngineHost.AllObjects(false)) if (go.tag == tag) return go; return null; }
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var go in EngineHost.AllObjects(false)) if (go.tag == tag) l.Add(go);
			return l.ToArray();
		}
	}
}
