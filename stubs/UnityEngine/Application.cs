// Stand-in for Unity's Application, PlayerPrefs (kept in a file in persistentDataPath), Time, Input, Screen,
// SystemInfo, QualitySettings, Debug (a line on stdout) and Resources (what the host registered).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum KeyCode { None, Escape, Home, End }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return loadedLevel < Engine.SceneNames.Length ? Engine.SceneNames[loadedLevel] : ""; } }
		public static int levelCount { get { return Engine.SceneNames.Length; } }
		public static string persistentDataPath { get; internal set; }
		/// <summary>
		/// Fixed at LinuxPlayer unless the host sets it, where Unity reports the platform it runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// The host sets this field to cut the connection; Unity's is read-only and reports the
		/// device's network.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return Engine.BuiltInScenes.Contains(levelName) || Engine.BundleScenes.Contains(levelName);
		}
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < levelCount && CanStreamedLevelBeLoaded(Engine.SceneNames[index])) Engine.RequestLevel(index);
			else Debug.LogError("Level " + index + " couldn't be loaded: it is not built in nor in a loaded asset bundle");
		}
		/// <summary>
		/// Only logs the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
		}
		/// <summary>
		/// Each set writes the whole file at once, where Unity holds changes in memory until Save
		/// or quit.
		/// </summary>
		static void Set(string key, string value) { values[key] = value; Save(); }
		static string Get(string key) { string v; return values.TryGetValue(key, out v) ? v : null; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value.Replace("\n", "\\n")); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v = Get(key); return v == null ? defaultValue : v.Replace("\\n", "\n"); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = levelLoadTime = 0; timeScale = 1f; frameCount = 0; }
		/// <summary>
		/// No cap here, while Unity keeps deltaTime under Time.maximumDeltaTime.
		/// </summary>
		internal static void Advance(float seconds) { unscaledDeltaTime = seconds; deltaTime = seconds * timeScale; time += deltaTime; frameCount++; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), upNext = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>The host presses a key: down for the next frame, up for the one after.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); upNext.Add(key); }
		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			up.UnionWith(upNext); upNext.Clear();
		}
		internal static void Reset() { down.Clear(); up.Clear(); upNext.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1024;
		/// <summary>
		/// Plain fields the host may assign; Unity's width and height are read-only and give the
		/// real screen.
		/// </summary>
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
		/// <summary>
		/// Always false here, where Unity answers from the graphics hardware.
		/// </summary>
		public static bool supportsImageEffects { get { return false; } }
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		/// <summary>The host registers what a Resources folder would hold.</summary>
		public static void Register(string path, Object asset) { registry[path] = asset; }
		public static Object Load(string path) { Object o; return registry.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}
}
