// Stands in for Unity's engine Android bridge: the activity only logs each call and answers the type's default.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string mClassName;
		public AndroidJavaObject(string className, params object[] args) { mClassName = className; }

		static string Format(string methodName, object[] args)
		{
			var parts = Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture));
			return "[android] " + methodName + "(" + string.Join(", ", parts) + ")";
		}
		public void Call(string methodName, params object[] args) { EngineHost.Log?.Invoke(Format(methodName, args)); }
		public T Call<T>(string methodName, params object[] args) { EngineHost.Log?.Invoke(Format(methodName, args)); return default(T); }
		public void CallStatic(string methodName, params object[] args) { EngineHost.Log?.Invoke(Format(methodName, args)); }
		public T CallStatic<T>(string methodName, params object[] args) { EngineHost.Log?.Invoke(Format(methodName, args)); return default(T); }
		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(mClassName + "." + fieldName) : default(T);
		public T Get<T>(string fieldName) => default(T);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
