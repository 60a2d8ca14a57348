// Stand-in for the Unity engine: Application, Screen, Time, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public enum SystemLanguage
{
	Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
	English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
	Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
	Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
	Ukrainian, Vietnamese, Unknown,
}

public static class Application
{
	static string dataPath = "./save";
	internal static string pendingLevel;

	// Remembered; the level changes at the end of the current frame.
	public static void LoadLevel(string name)
	{
		pendingLevel = name;
	}

	// OnApplicationQuit to every live component, then the host loop ends.
	public static void Quit()
	{
		foreach (MonoBehaviour mb in Engine.behaviours.ToArray()) {
			if (!mb.destroyed) Engine.Send(mb, "OnApplicationQuit");
		}
		PlayerPrefs.Save();
		Engine.quitting = true;
	}

	// The folder exists, as on a device.
	public static string persistentDataPath
	{
		get { Directory.CreateDirectory(dataPath); return dataPath; }
		// Settable here, unlike Unity, where persistentDataPath is read-only.
		set { dataPath = value; }
	}

	public static int targetFrameRate { get; set; } = -1;

	/// <summary>
	/// A settable value starting at Japanese; in Unity, it is read-only and reports the device's
	/// language.
	/// </summary>
	public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;

	public static string loadedLevelName { get; internal set; }
}

public static class Screen
{
	/// <summary>
	/// Settable here; in Unity, Screen.width and height are read-only.
	/// </summary>
	public static int width { get; set; } = 640;

	public static int height { get; set; } = 960;
}

// Real clock, set at the start of each frame.
public static class Time
{
	public static float time { get; internal set; }

	/// <summary>
	/// Engine.Frame sets this equal to time each frame; in Unity, fixedTime advances in fixed
	/// steps.
	/// </summary>
	public static float fixedTime { get; internal set; }

	public static float deltaTime { get; internal set; }
}

public static class Debug
{
	public static void Log(object message)
	{
		Console.Error.WriteLine(message);
	}

	public static bool isDebugBuild { get; set; }
}

// Ints kept in persistentDataPath/PlayerPrefs.txt, one "key=value" a line.
public static class PlayerPrefs
{
	static Dictionary<string, int> store;
	static string storePath;

	static Dictionary<string, int> Store()
	{
		string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		if (store == null || storePath != path) {
			store = new Dictionary<string, int>();
			storePath = path;
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.LastIndexOf('=');
					if (i > 0) store[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
				}
			}
		}
		return store;
	}

	public static void SetInt(string key, int value) { Store()[key] = value; }

	public static int GetInt(string key) { return GetInt(key, 0); }

	public static int GetInt(string key, int defaultValue)
	{
		int v;
		return Store().TryGetValue(key, out v) ? v : defaultValue;
	}

	public static bool HasKey(string key) { return Store().ContainsKey(key); }

	public static void DeleteAll() { Store().Clear(); }

	public static void Save()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, int> kv in Store()) lines.Add(kv.Key + "=" + kv.Value);
		File.WriteAllLines(storePath, lines);
	}

	// Read again on next use.
	internal static void Forget()
	{
		store = null;
	}
}
