// Stand-in for the Unity engine: the host's hooks (scene table, frame loop, pause), not Unity API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	internal static List<GameObject> gameObjects = new List<GameObject>();
	internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
	static System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
	static bool firstFrame = true;

	public static event Action<string> sceneLoaded;

	// Application.Quit was called.
	public static bool quitting { get; internal set; }

	// Live objects in creation order.
	public static IEnumerable<GameObject> objects { get { return gameObjects.ToArray(); } }

	public static void RegisterScene(string name, Action build)
	{
		scenes[name] = build;
	}

	// Loads the first scene at once.
	public static void Start(string firstScene)
	{
		clock.Restart();
		firstFrame = true;
		Load(firstScene);
	}

	// One frame: Time, Start of new components, Update of each, then a pending LoadLevel.
	public static void Frame()
	{
		float now = (float)clock.Elapsed.TotalSeconds;
		Time.deltaTime = firstFrame ? 1f / 60 : now - Time.time;
		Time.time = now;
		Time.fixedTime = now;
		firstFrame = false;
		MonoBehaviour[] frame = behaviours.ToArray();
		foreach (MonoBehaviour mb in frame) {
			if (mb.destroyed || mb.started || !mb.enabled) continue;
			mb.started = true;
			Send(mb, "Start");
		}
		foreach (MonoBehaviour mb in frame) {
			if (mb.destroyed || !mb.started || !mb.enabled) continue;
			Send(mb, "Update");
		}
		if (Application.pendingLevel != null) Load(Application.pendingLevel);
		Input.EndFrame();
	}

	// OnApplicationPause to every component; PlayerPrefs are written on pause.
	public static void Pause(bool pause)
	{
		foreach (MonoBehaviour mb in behaviours.ToArray()) {
			if (!mb.destroyed) Send(mb, "OnApplicationPause", pause);
		}
		if (pause) PlayerPrefs.Save();
	}

	// A new run: no objects, no scenes, no listeners, no input, PlayerPrefs read again, clock from 0.
	public static void Reset()
	{
		foreach (GameObject go in gameObjects.ToArray()) go.DestroyAll();
		gameObjects.Clear();
		behaviours.Clear();
		scenes.Clear();
		sceneLoaded = null;
		Application.pendingLevel = null;
		Application.loadedLevelName = null;
		quitting = false;
		Input.Clear();
		PlayerPrefs.Forget();
		Resources.Clear();
		clock.Restart();
		firstFrame = true;
		Time.time = 0;
		Time.fixedTime = 0;
		Time.deltaTime = 0;
	}

	static void Load(string name)
	{
		Application.pendingLevel = null;
		foreach (GameObject go in gameObjects.ToArray()) go.DestroyAll();
		Application.loadedLevelName = name;
		scenes[name]();
		if (sceneLoaded != null) sceneLoaded(name);
	}

	// Calls the message by name on the class or a base class, any visibility.
	internal static void Send(MonoBehaviour mb, string name, bool pause = false)
	{
		Type t = mb.GetType();
		MethodInfo m;
		if (!messages.TryGetValue((t, name), out m)) {
			for (Type c = t; c != null && m == null; c = c.BaseType) {
				foreach (MethodInfo mi in c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name != name) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 0 || (name == "OnApplicationPause" && ps.Length == 1 && ps[0].ParameterType == typeof(bool))) {
						m = mi;
						break;
					}
				}
			}
			messages[(t, name)] = m;
		}
		if (m == null) return;
		object[] args = m.GetParameters().Length == 1 ? new object[] { pause } : null;
		m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}
