// Stands in for Unity's engine Time, Input, Debug, Application and Screen.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		internal const float kFrame = 0.02f;
		internal static double sTime, sRealtime, sDeltaTime;
		internal static bool sInFixed;
		static float sTimeScale = 1;
		static int sFrameCount;

		public static float time => (float)sTime;
		public static double timeAsDouble => sTime;
		public static float deltaTime => sInFixed ? fixedDeltaTime : (float)sDeltaTime;
		public static float unscaledDeltaTime => sFrameCount > 0 ? kFrame : 0;
		public static float unscaledTime => (float)sRealtime;
		public static float realtimeSinceStartup => (float)sRealtime;
		public static float fixedDeltaTime { get; set; } = kFrame;
		public static float timeScale { get => sTimeScale; set => sTimeScale = Math.Max(0, value); }
		public static int frameCount => sFrameCount;

		internal static void BeginFrame()
		{
			sFrameCount++;
			// Real time advances by one fixed step per frame in this stub, unlike Unity, where
			// realtimeSinceStartup, unscaledTime and unscaledDeltaTime follow the wall clock.
			sRealtime += kFrame;
			sDeltaTime = kFrame * sTimeScale;
			sTime += sDeltaTime;
		}
		internal static void Reset() { sTime = sRealtime = sDeltaTime = 0; sTimeScale = 1; sFrameCount = 0; sInFixed = false; fixedDeltaTime = kFrame; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Menu = 319,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> sDownNext = new HashSet<KeyCode>(), sUpNext = new HashSet<KeyCode>();
		static HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => sHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => sDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => sUp.Contains(key);
		public static bool anyKey => sHeld.Count > 0;
		public static bool anyKeyDown => sDown.Count > 0;

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down) { if (sHeld.Add(key)) sDownNext.Add(key); }
			else if (sHeld.Remove(key)) sUpNext.Add(key);
		}
		internal static void BeginFrame()
		{
			sDown = sDownNext; sDownNext = new HashSet<KeyCode>();
			sUp = sUpNext; sUpNext = new HashSet<KeyCode>();
		}
		internal static void EndFrame() { sDown.Clear(); sUp.Clear(); }
		internal static void Reset() { sHeld.Clear(); sDownNext.Clear(); sUpNext.Clear(); sDown.Clear(); sUp.Clear(); }
	}

	public static class Debug
	{
		static void Write(string prefix, object message) { EngineHost.Log?.Invoke(prefix + (message ?? "Null")); }
		public static void Log(object message) { Write("[log] ", message); }
		/// <summary>
		/// The context object is ignored in this stub, unlike Unity, where it ties the message to
		/// that object in the Editor.
		/// </summary>
		public static void Log(object message, Object context) { Write("[log] ", message); }
		public static void LogWarning(object message) { Write("[warning] ", message); }
		public static void LogWarning(object message, Object context) { Write("[warning] ", message); }
		public static void LogError(object message) { Write("[error] ", message); }
		public static void LogError(object message, Object context) { Write("[error] ", message); }
		public static void LogFormat(string format, params object[] args) { Write("[log] ", string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { Write("[warning] ", string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { Write("[error] ", string.Format(format, args)); }
		public static void LogException(Exception exception) { EngineHost.LogException(exception); }
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line or ray in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
	}

	public static class Application
	{
		/// <summary>
		/// These are fixed values in this stub, unlike Unity, where they report the running
		/// platform and the build's version.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.OSXEditor;
		public static bool isPlaying => true;
		public static bool isEditor => true;
		public static bool isMobilePlatform => false;
		public static string persistentDataPath => EngineHost.DataPath;
		public static string version => "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static void Quit() { EngineHost.Log?.Invoke("[log] Application.Quit"); }
		public static void OpenURL(string url) { EngineHost.Log?.Invoke("[log] Application.OpenURL " + url); }
		public static SystemLanguage systemLanguage
		{
			get
			{
				string n = CultureInfo.CurrentUICulture.Name;
				if (n.StartsWith("zh"))
					return n.Contains("TW") || n.Contains("HK") || n.Contains("MO") || n.Contains("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				// Only English, Japanese, Korean, Spanish and Chinese are recognised here; any
				// other culture gives Unknown, where Unity names the system language.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes in this stub; Unity reports the actual screen or window.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static float dpi => 96;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
