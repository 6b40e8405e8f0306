// Stands in for Unity's engine PlayerPrefs (a JSON file in the data folder) and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	/// <summary>
	/// PlayerPrefs keeps ints, floats and strings in three sections of a JSON file in
	/// EngineHost.DataPath, rather than Unity's platform store. The file is loaded lazily on first
	/// access. JsonUtility serializes public and [SerializeField] fields through reflection.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;
		static string FilePath => Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");

		internal static void Load()
		{
			sValues = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			try
			{
				var root = JsonNode.Parse(File.ReadAllText(FilePath)).AsObject();
				foreach (var p in root["ints"]?.AsObject() ?? new JsonObject()) sValues[p.Key] = p.Value.GetValue<int>();
				foreach (var p in root["floats"]?.AsObject() ?? new JsonObject()) sValues[p.Key] = p.Value.GetValue<float>();
				foreach (var p in root["strings"]?.AsObject() ?? new JsonObject()) sValues[p.Key] = p.Value.GetValue<string>();
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + FilePath + ": " + e.Message); }
		}

		static Dictionary<string, object> Values { get { if (sValues == null) Load(); return sValues; } }
		static T Get<T>(string key, T def) => Values.TryGetValue(key, out var v) && v is T t ? t : def;
		/// <summary>
		/// Every set rewrites the whole file. Unity keeps changes in memory until Save is called or
		/// the application quits.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key) => Get(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			var ints = new JsonObject(); var floats = new JsonObject(); var strings = new JsonObject();
			foreach (var p in Values)
			{
				if (p.Value is int i) ints[p.Key] = i;
				else if (p.Value is float f) floats[p.Key] = f;
				else strings[p.Key] = (string)p.Value;
			}
			var root = new JsonObject { ["ints"] = ints, ["floats"] = floats, ["strings"] = strings };
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllText(FilePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}

	public static class JsonUtility
	{
		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type type)
		{
			if (sFields.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) list.Add(f);
			return sFields[type] = list.ToArray();
		}

		public static string ToJson(object obj) => ToJson(obj, false);
		/// <summary>
		/// Unlike Unity, which yields "{}" for a top-level primitive, string or list, Write emits
		/// the bare value.
		/// </summary>
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			var ms = new MemoryStream();
			using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w, obj);
			return System.Text.Encoding.UTF8.GetString(ms.ToArray());
		}

		static void Write(Utf8JsonWriter w, object v)
		{
			switch (v)
			{
				case null: w.WriteNullValue(); return;
				case string s: w.WriteStringValue(s); return;
				case bool b: w.WriteBooleanValue(b); return;
				case Enum e: w.WriteNumberValue(Convert.ToInt64(e)); return;
				case float f: w.WriteNumberValue(f); return;
				case double d: w.WriteNumberValue(d); return;
				case decimal m: w.WriteNumberValue(m); return;
				case ulong u: w.WriteNumberValue(u); return;
				case char c: w.WriteNumberValue(c); return;
				// Engine objects are written as null, whereas Unity's JsonUtility writes an
				// instanceID. Read likewise gives null for them.
				case Object _: w.WriteNullValue(); return;
				case IList list:
					w.WriteStartArray();
					foreach (var e in list) Write(w, e);
					w.WriteEndArray();
					return;
			}
			if (v.GetType().IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
			w.WriteStartObject();
			foreach (var f in Fields(v.GetType())) { w.WritePropertyName(f.Name); Write(w, f.GetValue(v)); }
			w.WriteEndObject();
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			return Read(JsonNode.Parse(json), type, null);
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite) { Read(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite); }

		static object Read(JsonNode n, Type t, object into)
		{
			if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return n.GetValue<string>();
			if (t == typeof(bool)) return n.GetValue<bool>();
			if (t.IsEnum) return n is JsonValue sv && sv.TryGetValue(out string name) ? Enum.Parse(t, name) : Enum.ToObject(t, n.GetValue<long>());
			if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return Convert.ChangeType(n.GetValue<double>(), t);
			if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<JsonElement>().TryGetInt64(out long l) ? l : (long)n.GetValue<double>(), t);
			if (typeof(Object).IsAssignableFrom(t)) return null;
			if (t.IsArray)
			{
				var arr = n.AsArray(); var a = Array.CreateInstance(t.GetElementType(), arr.Count);
				for (int i = 0; i < arr.Count; i++) a.SetValue(Read(arr[i], t.GetElementType(), null), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in n.AsArray()) l.Add(Read(e, t.GetGenericArguments()[0], null));
				return l;
			}
			object o = into ?? (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
			var obj = n.AsObject();
			foreach (var f in Fields(t))
				if (obj.TryGetPropertyValue(f.Name, out var fn)) f.SetValue(o, Read(fn, f.FieldType, null));
			return o;
		}
	}
}
