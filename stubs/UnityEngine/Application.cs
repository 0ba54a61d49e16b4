// Stand-in for the Unity engine (Application, Debug, PlayerPrefs, Caching, SystemInfo, QualitySettings): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's application services: folders are made under one run folder, settings
	/// persist to a tab-separated file in it, log lines go to Player.LogWriter, and most device
	/// queries return fixed values.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
	public enum ApplicationInstallMode { Unknown = 0, Store = 1, DeveloperBuild = 2, Adhoc = 3, Enterprise = 4, Editor = 5 }
	public enum ApplicationSandboxType { Unknown = 0, NotSandboxed = 1, Sandboxed = 2, SandboxBroken = 3 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	/// <summary>The application: its folders live under the run folder named by RABBIT_RUN_DIR.</summary>
	public static class Application
	{
		static string s_runDir;

		/// <summary>The run folder: env RABBIT_RUN_DIR, else a folder under the system temp dir.</summary>
		internal static string RunDir
		{
			get
			{
				if (s_runDir == null)
				{
					var d = Environment.GetEnvironmentVariable("RABBIT_RUN_DIR");
					if (string.IsNullOrEmpty(d)) d = Path.Combine(Path.GetTempPath(), "rabbit-run");
					s_runDir = Path.GetFullPath(d);
					Directory.CreateDirectory(s_runDir);
				}
				return s_runDir;
			}
		}
		static string Sub(string name)
		{
			var p = Path.Combine(RunDir, name);
			Directory.CreateDirectory(p);
			return p.Replace('\\', '/');
		}

		public static string persistentDataPath { get { return Sub("persistent"); } }
		public static string temporaryCachePath { get { return Sub("temporaryCache"); } }
		public static string streamingAssetsPath { get { return Sub("streamingAssets"); } }
		public static string dataPath { get { return Sub("data"); } }
		/// <summary>
		/// Always Android in this stub, whatever the host, unlike Unity, which reports the platform
		/// it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// Always ChineseTraditional here, unlike Unity, which reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseTraditional; } }
		public static string version { get { return "3.17.1"; } }
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static string productName { get { return "Rabbit"; } }
		public static string companyName { get { return ""; } }
		public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Unknown; } }
		public static ApplicationSandboxType sandboxType { get { return ApplicationSandboxType.Unknown; } }
		[Obsolete] public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		[Obsolete] public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		[Obsolete] public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

		/// <summary>Recorded in Player.OpenedUrls; nothing is opened.</summary>
		public static void OpenURL(string url) { Player.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only sets Player.QuitRequested in this stub, where Unity shuts the player down.
		/// </summary>
		public static void Quit() { Player.QuitRequested = true; }
		/// <summary>No pixels: nothing is written.</summary>
		[Obsolete] public static void CaptureScreenshot(string filename) { }

	}

	/// <summary>Writes the game's log lines to Player.LogWriter.</summary>
	public static class Debug
	{
		static void Write(LogType type, object message)
		{
			var text = message == null ? "Null" : message.ToString();
			var w = Player.LogWriter;
			if (w != null) w.WriteLine("[" + type + "] " + text);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void Break() { }
	}

	/// <summary>Key/value settings kept in the file PlayerPrefs.txt of the run folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static string FilePath { get { return Path.Combine(Application.RunDir, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						var key = Unescape(p[0]); var v = Unescape(p[2]);
						switch (p[1])
						{
							case "i": s_values[key] = int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
							case "f": s_values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
							default: s_values[key] = v; break;
						}
					}
				}
				return s_values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture)
					: kv.Value is int ? ((int)kv.Value).ToString(System.Globalization.CultureInfo.InvariantCulture) : (string)kv.Value;
				sb.Append(Escape(kv.Key)).Append('\t').Append(t).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}
		/// <summary>
		/// Every set rewrites the whole file at once, unlike Unity, which writes prefs to disk on
		/// Save or on quit.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
	}

	/// <summary>The asset-bundle cache: nothing is cached by the stand-in.</summary>
	public static class Caching
	{
		/// <summary>
		/// Deletes nothing and always reports success, unlike Unity, which clears the cached
		/// bundles.
		/// </summary>
		public static bool CleanCache() { return true; }
		public static bool ready { get { return true; } }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed 2048 here, unlike Unity, which reports the device's memory in megabytes.
		/// </summary>
		public static int systemMemorySize { get { return 2048; } }
	}

	public static class QualitySettings
	{
		static int s_level;
		public static int vSyncCount { get; set; }
		public static int GetQualityLevel() { return s_level; }
		public static void SetQualityLevel(int index) { s_level = index; }
		/// <summary>
		/// applyExpensiveChanges is ignored and only the index is stored, while Unity applies the
		/// level's settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = index; }
	}
}
