// Stands in for Unity's engine UnityEngine.Object: names, fake-null, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Object gives engine objects ids and names, and makes destroyed objects compare equal to
	/// null. Destroy queues a pair in EngineHost with a due time. A due time of negative infinity
	/// means the object goes at the next pass. Instantiate of a GameObject or Component clones the
	/// whole GameObject tree. It maps each original to its copy, then copies component fields
	/// through that map, so references inside the tree point at the clones. It returns the copy of
	/// the object that was passed in.
	/// </summary>
	public class Object
	{
		static int sNextId;
		readonly int mId = ++sNextId;
		string mName = "";
		internal bool mDestroyed;

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => mName;
		internal virtual void SetName(string v) { mName = v ?? ""; }
		public int GetInstanceID() => mId;
		public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && IsNull(this);
		public override int GetHashCode() => mId;

		static bool IsNull(Object o) => (object)o == null || o.mDestroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (!((obj as GameObject)?.mInScene ?? (obj as Component)?.gameObject.mInScene ?? true)) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			EngineHost.sDestroys.Add((obj, t > 0 ? Time.sTime + t : double.NegativeInfinity));
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.mDontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in EngineHost.AllObjects(false))
			{
				if (typeof(T) == typeof(GameObject)) return go as T;
				var c = go.GetComponent(typeof(T)) as T;
				if (c != null) return c;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var l = new List<T>();
			foreach (var go in EngineHost.AllObjects(false))
				if (typeof(T) == typeof(GameObject)) l.Add(go as T);
				else foreach (var c in go.GetComponents(typeof(T))) l.Add((T)(Object)c);
			return l.ToArray();
		}

		public static Object Instantiate(Object original) => Clone(original, null, false, null, null);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, null);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, false, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, false, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, false, position, rotation);

		internal virtual Object CloneObject() { var o = (Object)MemberwiseClone(); o.mName = mName + "(Clone)"; return o; }

		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneObject();
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			Transform t = root.transform;
			if (parent != null)
			{
				t.SetParentRaw(parent);
				if (worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
			}
			else EngineHost.sRoots.Add(root);
			if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
			if (root.activeInHierarchy) EngineHost.Activate(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
			go.mActiveSelf = src.mActiveSelf;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.mLocalPosition = st.mLocalPosition; t.mLocalRotation = st.mLocalRotation; t.mLocalScale = st.mLocalScale;
			foreach (var c in src.mComponents)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.mGameObject = go;
				go.mComponents.Add(nc);
				map[c] = nc;
			}
			foreach (var child in st.mChildren) CloneTree(child.gameObject, map).transform.SetParentRaw(t);
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> sFieldCache = new Dictionary<Type, List<FieldInfo>>();
		/// <summary>
		/// Unlike Unity's serializer, which copies only public or [SerializeField] fields, this
		/// collects instance fields of any access level, so clones also receive private state. It
		/// skips [NonSerialized] fields, delegates and generic reference types other than
		/// List&lt;&gt;.
		/// </summary>
		static List<FieldInfo> CopyableFields(Type type)
		{
			if (sFieldCache.TryGetValue(type, out var list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(ft)) continue;
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>) && !ft.IsValueType) continue;
					list.Add(f);
				}
			return sFieldCache[type] = list;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).mEnabled = b.mEnabled;
			foreach (var f in CopyableFields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map));
			dst.OnCloned();
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a && a.Rank == 1)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) nl.Add(Remap(e, map));
				return nl;
			}
			return v;
		}
	}
}
