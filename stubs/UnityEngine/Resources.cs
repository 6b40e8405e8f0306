// Stands in for Unity's engine Resources folder: plain-text prefabs, text/bytes assets and audio clips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] mBytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { mBytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(string name, byte[] bytes) { this.name = name; mBytes = bytes; }
		public byte[] bytes => mBytes;
		public string text
		{
			get
			{
				int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
			}
		}
		public override string ToString() => text;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static readonly string[] sPrefabExt = { ".prefab" }, sTextExt = { ".bytes", ".txt", ".csv", ".json" }, sAudioExt = { ".wav", ".ogg" };

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			path = path.Replace('\\', '/');
			if (typeof(Component).IsAssignableFrom(type)) return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
			foreach (var ext in Extensions(type))
			{
				string key = ext + "|" + path;
				if (sCache.TryGetValue(key, out var cached)) return cached;
				string file = Path.Combine(EngineHost.ResourcesPath, path + ext);
				if (!File.Exists(file)) continue;
				Object o;
				if (ext == ".prefab") o = PrefabLoader.Load(file, path);
				else if (Array.IndexOf(sTextExt, ext) >= 0) o = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
				else o = AudioClip.FromFile(Path.GetFileName(path), file);
				return sCache[key] = o;
			}
			return null;
		}

		static IEnumerable<string> Extensions(Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject))) foreach (var e in sPrefabExt) yield return e;
			if (type.IsAssignableFrom(typeof(TextAsset))) foreach (var e in sTextExt) yield return e;
			if (type.IsAssignableFrom(typeof(AudioClip))) foreach (var e in sAudioExt) yield return e;
		}

		public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(EngineHost.ResourcesPath, path);
			var result = new List<Object>();
			// A path that names a single file rather than a folder gives an empty array in this
			// stub, unlike Unity, which returns the assets inside that file.
			if (!Directory.Exists(dir)) return result.ToArray();
			var exts = Extensions(type).ToList();
			foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (!exts.Contains(Path.GetExtension(file))) continue;
				string rel = Path.GetRelativePath(EngineHost.ResourcesPath, file).Replace('\\', '/');
				var o = Load(rel.Substring(0, rel.Length - Path.GetExtension(file).Length), type);
				if (o != null && !result.Contains(o)) result.Add(o);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Does nothing and returns void in this stub, unlike Unity, where it unloads assets that
		/// nothing references any more and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	static class PrefabLoader
	{
		sealed class Pending { public object Target; public string Field, Value; public int Line; }

		public static GameObject Load(string file, string prefab)
		{
			string[] lines = File.ReadAllLines(file);
			var stack = new List<GameObject>();
			var pending = new List<Pending>();
			GameObject root = null;
			for (int i = 0; i < lines.Length; i++)
			{
				string raw = lines[i].TrimEnd(), s = raw.Trim();
				if (s.Length == 0 || s.StartsWith("#")) continue;
				int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
				bool inactive = s.EndsWith("!inactive");
				if (inactive) s = s.Substring(0, s.Length - 9).TrimEnd();
				string name = s, rest = "";
				int colon = s.IndexOf(": ");
				if (colon >= 0) { name = s.Substring(0, colon); rest = s.Substring(colon + 2); }
				else if (s.EndsWith(":")) name = s.Substring(0, s.Length - 1);
				var go = new GameObject(name.Trim(), false) { mActiveSelf = !inactive };
				if (root == null) root = go;
				else
				{
					if (depth < 1 || depth > stack.Count) { Error(prefab, i, "bad indentation"); depth = Math.Clamp(depth, 1, stack.Count); }
					go.transform.SetParentRaw(stack[depth - 1].transform);
				}
				if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
				foreach (var token in SplitComponents(rest))
				{
					int p = token.IndexOf('(');
					string typeName = p < 0 ? token : token.Substring(0, p);
					object target;
					if (typeName == "GameObject") target = go;
					else if (typeName == "Transform") target = go.transform;
					else
					{
						Type type = FindType(typeName);
						if (type == null) { Error(prefab, i, "unknown component type '" + typeName + "'"); continue; }
						var auto = go.mComponents.FirstOrDefault(c => c.mAutoAdded && c.GetType() == type);
						if (auto != null) auto.mAutoAdded = false;
						target = auto ?? go.AddComponent(type);
					}
					if (p < 0) continue;
					string args = token.Substring(p + 1).TrimEnd(')');
					foreach (var a in args.Split(';'))
					{
						int eq = a.IndexOf('=');
						if (a.Trim().Length == 0) continue;
						if (eq < 0) { Error(prefab, i, "expected field=value in '" + a.Trim() + "'"); continue; }
						pending.Add(new Pending { Target = target, Field = a.Substring(0, eq).Trim(), Value = a.Substring(eq + 1).Trim(), Line = i });
					}
				}
			}
			if (root == null) { Error(prefab, 0, "empty prefab"); return null; }
			foreach (var pd in pending)
			{
				try { Set(pd.Target, pd.Field, pd.Value, root); }
				catch (Exception e) { Error(prefab, pd.Line, (e is TargetInvocationException t ? t.InnerException : e).Message); }
			}
			return root;
		}

		static void Error(string prefab, int line, string msg) { Debug.LogError(prefab + ".prefab line " + (line + 1) + ": " + msg); }

		static IEnumerable<string> SplitComponents(string s)
		{
			var sb = new StringBuilder();
			bool inArgs = false;
			foreach (char c in s)
			{
				if (c == '(' && !inArgs) inArgs = true;
				else if (c == ')' && inArgs) inArgs = false;
				if (c == ' ' && !inArgs) { if (sb.Length > 0) yield return sb.ToString(); sb.Clear(); }
				else sb.Append(c);
			}
			if (sb.Length > 0) yield return sb.ToString();
		}

		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		static bool sLoadedReferences;
		static Type FindType(string name)
		{
			if (sTypes.TryGetValue(name, out var t)) return t;
			t = Scan(name);
			if (t == null && !sLoadedReferences)
			{
				sLoadedReferences = true;
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().ToArray())
					foreach (var rn in asm.GetReferencedAssemblies())
						try { Assembly.Load(rn); } catch (Exception) { }
				t = Scan(name);
			}
			if (t != null) sTypes[name] = t;
			return t;
		}
		static Type Scan(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (var t in types)
					if (t.Name == name && !t.IsAbstract && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		static void Set(object target, string field, string value, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(field, all);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
				var p = t.GetProperty(field, all);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
			}
			throw new MissingFieldException(target.GetType().Name + " has no field or property '" + field + "'");
		}

		static float[] Floats(string s) => s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();

		static object Convert(string s, Type t, GameObject root)
		{
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				string inner = s.Trim().TrimStart('[').TrimEnd(']').Trim();
				var items = inner.Length == 0 ? new string[0] : inner.Split(',');
				var arr = Array.CreateInstance(et, items.Length);
				for (int i = 0; i < items.Length; i++) arr.SetValue(Convert(items[i].Trim(), et, root), i);
				if (t.IsArray) return arr;
				var list = (IList)Activator.CreateInstance(t);
				foreach (var o in arr) list.Add(o);
				return list;
			}
			if (t == typeof(string) || t == typeof(object)) return s;
			if (t == typeof(bool)) return bool.Parse(s);
			if (t.IsEnum) return Enum.Parse(t, s);
			if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector3)) { var f = Floats(s); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); }
			if (t == typeof(Vector2)) { var f = Floats(s); return new Vector2(f[0], f[1]); }
			if (t == typeof(Color)) { var f = Floats(s); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1); }
			if (t == typeof(Quaternion)) { var f = Floats(s); return f.Length == 4 ? new Quaternion(f[0], f[1], f[2], f[3]) : Quaternion.Euler(f[0], f[1], f[2]); }
			if (t == typeof(Rect)) { var f = Floats(s); return new Rect(f[0], f[1], f[2], f[3]); }
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (!s.StartsWith("/"))
				{
					if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) throw new FormatException("reference '" + s + "' must start with /");
					return Resources.Load(s, t) ?? throw new FileNotFoundException("no resource '" + s + "'");
				}
				string path = s.Trim('/');
				Transform tr = path.Length == 0 ? root.transform : root.transform.Find(path);
				if (tr == null) throw new ArgumentException("no object '" + s + "' in the prefab");
				if (t.IsAssignableFrom(typeof(GameObject))) return tr.gameObject;
				return tr.gameObject.GetComponent(t) ?? throw new ArgumentException("'" + s + "' has no " + t.Name);
			}
			throw new NotSupportedException("cannot set a " + t.Name + " from '" + s + "'");
		}
	}
}
