// Stand-in for Unity's Application, Screen, QualitySettings, Time, PlayerPrefs, Debug, Resources, TextAsset and LayerMask (state only).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine;

public enum RuntimePlatform {
	OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5,
	IPhonePlayer = 8, LinuxPlayer = 13,
}

public static class Application {
	static string dataPathSet, persistentPathSet, persistentPathMade;
	static Application() => Init();
	internal static void Init() {
		// The platform is fixed to LinuxPlayer here and can be set, while Unity's is read-only and
		// reports the running platform.
		platform = RuntimePlatform.LinuxPlayer;
		isWebPlayer = runInBackground = isQuitRequested = false;
		absoluteURL = loadedLevelName = "";
		lastOpenedURL = lastExternalEval = null;
	}

	static string Env(string name) { var v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? null : v; }

	// Folders come from the environment or the working directory; the host and tests may set them.
	public static string dataPath {
		get => dataPathSet ?? Env("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "Data");
		set => dataPathSet = value;
	}
	public static string persistentDataPath {
		get {
			var path = persistentPathSet ?? Env("GAME_PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
			if (path != persistentPathMade) { Directory.CreateDirectory(path); persistentPathMade = path; }
			return path;
		}
		set => persistentPathSet = value;
	}

	public static RuntimePlatform platform { get; set; }
	public static bool isWebPlayer { get; set; }
	public static string absoluteURL { get; set; }
	public static string loadedLevelName { get; internal set; }
	public static bool runInBackground { get; set; }
	public static bool isQuitRequested { get; private set; }
	public static string lastOpenedURL { get; private set; }
	public static string lastExternalEval { get; private set; }

	/// <summary>
	/// This stub only records and logs the URL, whereas Unity opens it.
	/// </summary>
	public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL: " + url); }
	public static void ExternalEval(string script) { lastExternalEval = script; Debug.Log("ExternalEval: " + script); }
	/// <summary>
	/// Only a flag is set here, whereas Unity's Quit closes a built player.
	/// </summary>
	public static void Quit() => isQuitRequested = true;
	public static void LoadLevel(string name) => Engine.RequestLoad(name);
	public static void LoadLevelAsync(string name) => Engine.RequestLoad(name);
	public static float GetStreamProgressForLevel(string name) => Engine.StreamProgress(name);
	public static bool CanStreamedLevelBeLoaded(string name) => Engine.StreamProgress(name) >= 1f;
}

public struct Resolution {
	public int width { get; set; }
	public int height { get; set; }
	public int refreshRate { get; set; }
}

public static class Screen {
	static Screen() => Init();
	internal static void Init() {
		width = 1024; height = 768;
		fullScreen = lockCursor = false;
		showCursor = true;
		// A fixed list of six 60 Hz modes, whereas Unity lists the modes the display supports.
		resolutions = new[] { (640, 480), (800, 600), (1024, 768), (1280, 720), (1280, 800), (1920, 1080) }
			.Select(r => new Resolution { width = r.Item1, height = r.Item2, refreshRate = 60 }).ToArray();
	}

	public static int width { get; private set; }
	public static int height { get; private set; }
	public static bool fullScreen { get; set; }
	public static bool lockCursor { get; set; }
	public static bool showCursor { get; set; }
	public static Resolution[] resolutions { get; set; }
	public static void SetResolution(int width, int height, bool fullscreen) {
		// Width, height and fullScreen change at once here, whereas Unity applies a resolution
		// switch only when the current frame ends.
		Screen.width = width; Screen.height = height; fullScreen = fullscreen;
	}
}

public static class QualitySettings {
	static readonly string[] levelNames = { "Fastest", "Fast", "Simple", "Good" };
	static int level;
	static QualitySettings() => Init();
	internal static void Init() => level = levelNames.Length - 1;

	public static string[] names => (string[])levelNames.Clone();
	public static int GetQualityLevel() => level;
	public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, levelNames.Length - 1);
}

// Fixed 1/60 s frames, advanced by Engine.Frame.
public static class Time {
	const float FrameSeconds = 1 / 60f;
	static Time() => Init();
	internal static void Init() { deltaTime = time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
	internal static void Advance() {
		frameCount++;
		deltaTime = FrameSeconds * timeScale;
		time += deltaTime;
		// Unlike Unity, where realtimeSinceStartup is wall-clock time, this stub advances it by
		// one frame length per Advance, unaffected by timeScale.
		realtimeSinceStartup += FrameSeconds;
	}

	public static float deltaTime { get; private set; }
	public static float time { get; private set; }
	public static float realtimeSinceStartup { get; private set; }
	public static float timeScale { get; set; }
	public static int frameCount { get; private set; }
}

// Kept in persistentDataPath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" line each, written on every change.
public static class PlayerPrefs {
	static Dictionary<string, (string type, string value)> prefs;
	static string loadedFrom;

	static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
	internal static void Forget() => prefs = null;

	// Read lazily, and again after Engine.Reset or when persistentDataPath changes.
	static Dictionary<string, (string type, string value)> Prefs {
		get {
			var path = FilePath;
			if (prefs != null && loadedFrom == path) return prefs;
			prefs = new();
			loadedFrom = path;
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path)) {
					var p = line.Split('\t');
					if (p.Length == 3) prefs[Unescape(p[0])] = (p[1], Unescape(p[2]));
				}
			return prefs;
		}
	}

	static string Get(string key, string type) => Prefs.TryGetValue(key, out var e) && e.type == type ? e.value : null;
	/// <summary>
	/// Unity writes preferences to disk on Save or on quit, whereas this stub rewrites the whole
	/// file on every set.
	/// </summary>
	static void Set(string key, string type, string value) { Prefs[key] = (type, value); Save(); }
	static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	static string Unescape(string s) {
		var sb = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
			char c = s[++i];
			sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
		}
		return sb.ToString();
	}

	public static int GetInt(string key, int defaultValue = 0) =>
		int.TryParse(Get(key, "int"), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
	public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
	public static float GetFloat(string key, float defaultValue = 0f) =>
		float.TryParse(Get(key, "float"), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
	public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
	public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
	public static bool HasKey(string key) => Prefs.ContainsKey(key);
	public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
	public static void Save() =>
		File.WriteAllLines(FilePath, Prefs.Select(kv => Escape(kv.Key) + "\t" + kv.Value.type + "\t" + Escape(kv.Value.value)));
}

public static class Debug {
	public static bool echo = true;  // stand-in: also write each line to standard output
	static readonly List<string> lines = new();

	public static void Log(object message) => Write(Text(message));
	public static void LogWarning(object message) => Write("Warning: " + Text(message));
	public static void LogError(object message) => Write("Error: " + Text(message));

	// Stand-in: the lines logged since the last call.
	public static List<string> TakeLog() { var taken = new List<string>(lines); lines.Clear(); return taken; }
	internal static void Clear() => lines.Clear();

	static string Text(object message) => message?.ToString() ?? "Null";
	static void Write(string line) { lines.Add(line); if (echo) Console.WriteLine(line); }
}

public static class Resources {
	// Text resources only: <app dir>/Resources/<path>.txt.
	public static Object Load(string path) {
		var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
		return File.Exists(file) ? new TextAsset(Path.GetFileName(path), File.ReadAllText(file)) : null;
	}
	public static void UnloadUnusedAssets() { }  // nothing to free in a state-only stand-in
}

public class TextAsset : Object {
	public TextAsset(string name, string text) { this.name = name; this.text = text; }
	public string text { get; }
	public byte[] bytes => Encoding.UTF8.GetBytes(text);
}

public struct LayerMask {
	static readonly string[] layerNames = new string[32];
	static LayerMask() {
		for (int i = 0; i < 32; i++) layerNames[i] = "";
		layerNames[0] = "Default"; layerNames[1] = "TransparentFX"; layerNames[2] = "Ignore Raycast"; layerNames[4] = "Water";
	}

	public int value { get; set; }
	public static implicit operator int(LayerMask mask) => mask.value;
	public static implicit operator LayerMask(int value) => new() { value = value };

	public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layerNames, layerName);
}
