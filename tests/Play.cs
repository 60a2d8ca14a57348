using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and GameData are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does (its scene table, real time), in a fresh data folder, from a
// save the test prepares.
static class Play
{
	public static string dir;
	public static StringWriter output;

	public static Host start(Action<GameData> prepare = null)
	{
		dir = Path.Combine(Path.GetTempPath(), "nameko-" + Guid.NewGuid().ToString("N"));
		Host host = boot();
		if (prepare == null) return host;
		prepare(GameData.getInstance());
		new DataSave().save();
		PlayerPrefs.Save();
		return boot();
	}

	// A new start of the program on the same data folder.
	public static Host boot()
	{
		typeof(GameData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		output = new StringWriter();
		return new Host(dir, output);
	}

	// Runs frames until the condition holds.
	public static void until(Host host, Func<bool> done, float seconds = 10)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out");
			host.frame();
		}
	}

	public static bool tappable(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && go.GetComponent<BoxCollider>() != null;
	}

	public static bool shows(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && go.renderer.enabled && go.renderer.material.color.a > 0;
	}

	public static void inScene(Host host, string scene)
	{
		until(host, () => Application.loadedLevelName == scene);
	}

	// From the logo to a title that takes taps.
	public static Host title(Action<GameData> prepare = null)
	{
		Host host = start(prepare);
		inScene(host, "Scene_title");
		until(host, () => tappable("・背景"));
		return host;
	}

	// From a title that takes taps to a growing scene whose footer takes taps.
	public static Host growing(Host host)
	{
		host.run("tap ・背景");
		inScene(host, "Scene_mode00");
		until(host, () => tappable("・お店:有効"));
		return host;
	}
}
