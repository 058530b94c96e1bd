// Stand-in for the Unity runtime services the scripts call: Time (a fixed step of 1/30 s), Input
// (set by the start), Application (Android; scene loads handed to the start), Screen, PlayerPrefs
// (kept in a file between runs), Debug (standard output), Random (seeded) and the yield types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.DeltaTime; } }
		public static float fixedTime { get { return Engine.FixedTime; } }
		public static int frameCount { get { return Engine.Frame; } }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		internal static readonly bool[] _mouse = new bool[3];
		internal static void Clear() { _keys.Clear(); Array.Clear(_mouse, 0, 3); }

		/// <summary>
		/// Unity reads the device's sensors and touch screen; here acceleration and orientation are
		/// fixed, and no touch is ever reported.
		/// </summary>
		public static Vector3 acceleration { get { return new Vector3(0, 0, -1); } }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return _mouse[button]; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Unity takes this from the device; here it is the lowercase hex SHA-1 of the machine
		/// name, so it stays the same on one machine.
		/// </summary>
		public static string deviceUniqueIdentifier
		{
			get { return BitConverter.ToString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant(); }
		}
	}

	public static class Screen
	{
		internal static int _width = 1024, _height = 768;
		public static int width { get { return _width; } }
		public static int height { get { return _height; } }
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback _logCallback;
		internal static void Log(string text, string stack, LogType type) { if (_logCallback != null) _logCallback(text, stack, type); }

		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static AsyncOperation LoadLevelAsync(int index) { Engine.RequestScene(index); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestScene(name); return new AsyncOperation(); }
		/// <summary>
		/// Unity opens the link in the system's browser; this stub only passes it to Engine.Write.
		/// </summary>
		public static void OpenURL(string url) { Engine.Write("OpenURL " + url); }
		public static void RegisterLogCallback(LogCallback handler) { _logCallback = handler; }
	}

	public static class Debug
	{
		/// <summary>
		/// Unity gives the log callback a stack trace; this stub always passes an empty one.
		/// </summary>
		static void Out(string prefix, object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Engine.Write(prefix + text);
			Application.Log(text, "", type);
		}
		public static void Log(object message) { Out("", message, LogType.Log); }
		public static void LogWarning(object message) { Out("Warning: ", message, LogType.Warning); }
		public static void LogError(object message) { Out("Error: ", message, LogType.Error); }
	}

	public static class Random
	{
		/// <summary>
		/// Unity seeds its generator differently at each start; here the seed is 0, so runs repeat
		/// until Seed is called.
		/// </summary>
		static System.Random _random = new System.Random(0);
		internal static void Seed(int seed) { _random = new System.Random(seed); }
		public static float value { get { return (float)_random.NextDouble(); } }
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values = new Dictionary<string, object>();
		static string _path;
		static bool _dirty;
		static PlayerPrefs() { Open(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")); }

		/// <summary>The folder of the default PlayerPrefs file, where other stand-ins keep what lasts between runs too.</summary>
		internal static readonly string DefaultFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "apvdz-standin");

		internal static void Open(string path)
		{
			_path = string.IsNullOrEmpty(path)
				? Path.Combine(DefaultFolder, "playerprefs.json")
				: path;
			_values = new Dictionary<string, object>();
			_dirty = false;
			if (!File.Exists(_path) || new FileInfo(_path).Length == 0) return;
			foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(_path)).RootElement.EnumerateObject())
				_values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
		}
		internal static void Flush() { if (_dirty) Save(); }

		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteKey(string key) { _dirty |= _values.Remove(key); }
		public static void DeleteAll() { _values.Clear(); _dirty = true; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return _values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return _values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { _values[key] = value; _dirty = true; }
		public static void SetString(string key, string value) { _values[key] = value; _dirty = true; }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
			File.WriteAllText(_path, JsonSerializer.Serialize(_values));
			_dirty = false;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { }
}
