// The start: the host's part that Unity plays on the phone, and no more. It registers one builder a
// scene, runs frames at 60 a second in real time and reads the player's commands from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public class Host
{
	const float FRAME = 1f / 60f;

	readonly TextWriter output;
	Vector3 mouse;
	/// <summary>
	/// downNext and upNext are one-frame edges: press or release sets them, frame passes them to
	/// Input once, then clears them.
	/// </summary>
	bool held, downNext, upNext;

	public Host(string dataDir, TextWriter output)
	{
		this.output = output;
		// Reset clears earlier engine state, and the save directory is set and created before any
		// scene can save.
		Engine.Reset();
		Application.persistentDataPath = dataDir;
		Directory.CreateDirectory(dataDir);
		Engine.sceneLoaded += name => output.WriteLine("scene: " + name);
		// Each builder makes a new "Main Camera" and adds the components the scene script looks
		// up, such as MotionTimer and Scene_mode_base, before the scene script itself.
		Engine.RegisterScene("Scene_logo", () => { GameObject c = camera(); c.AddComponent<SaveDelite>(); c.AddComponent<Scene_logo>(); });
		Engine.RegisterScene("Scene_title", () => { GameObject c = camera(); c.AddComponent<MotionTimer>(); c.AddComponent<Scene_mode_base>(); c.AddComponent<Scene_title_MouseClick>(); c.AddComponent<Scene_title>(); });
		Engine.RegisterScene("Scene_mode00", () => { GameObject c = camera(); c.AddComponent<MotionTimer>(); c.AddComponent<Scene_mode_base>(); c.AddComponent<Scene_mode00_MouseClick>(); c.AddComponent<GoGauge>(); c.AddComponent<seqToTutorial>(); c.AddComponent<Scene_mode00>(); });
		Engine.RegisterScene("Scene_mode01", () => { GameObject c = camera(); c.AddComponent<MotionTimer>(); c.AddComponent<Scene_mode_base>(); c.AddComponent<Scene_mode01_MouseClick>(); c.AddComponent<seqToTutorial>(); c.AddComponent<Scene_mode01>(); });
		Engine.RegisterScene("Scene_mode02", () => { GameObject c = camera(); c.AddComponent<MotionTimer>(); c.AddComponent<Scene_mode_base>(); c.AddComponent<Scene_mode02_MouseClick>(); c.AddComponent<Scene_mode02>(); });
		Engine.RegisterScene("Scene_mode03", () => { GameObject c = camera(); c.AddComponent<MotionTimer>(); c.AddComponent<Scene_mode_base>(); c.AddComponent<Scene_mode03_MouseClick>(); c.AddComponent<seqToTutorial>(); c.AddComponent<Scene_mode03>(); });
		Engine.Start("Scene_logo");
	}

	static GameObject camera()
	{
		GameObject go = new GameObject("Main Camera");
		// z −500 matches CAMERA_Z in RaCameraOrthoUtil.
		go.transform.position = new Vector3(0, 0, -500);
		go.AddComponent<Camera>();
		return go;
	}

	// One frame with this frame's input, then sleep to keep 60 a second.
	public void frame()
	{
		// The deadline is taken before the frame runs, so the sleep covers only the rest of the
		// 1/60 s, and a slow frame does not sleep.
		DateTime next = DateTime.Now.AddSeconds(FRAME);
		Input.SetMouse(mouse, downNext, held, upNext);
		downNext = upNext = false;
		Engine.Frame();
		TimeSpan rest = next - DateTime.Now;
		if (rest > TimeSpan.Zero) Thread.Sleep(rest);
	}

	public void wait(double seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		// Runs at least one frame even for "wait 0", and stops early once the game quits.
		do frame(); while (DateTime.Now < end && !Engine.quitting);
	}

	// Runs one command; false once the program ends.
	public bool run(string line)
	{
		// Splitting into at most two parts keeps everything after the first space as one argument,
		// so names with spaces and "down 100 200" both work.
		string[] w = line.Trim().Split(' ', 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
		case "": break;
		case "wait": wait(num(arg)); break;
		case "tap":
			GameObject go = GameObject.Find(arg);
			if (go == null) { output.WriteLine("no object: " + arg); break; }
			// Aims at the object's quad centre projected to the screen, then presses and releases
			// on separate frames so each edge gets its own frame.
			press(Camera.main.WorldToScreenPoint(centre(go)));
			frame();
			release();
			frame();
			break;
		case "down": press(point(arg)); frame(); break;
		case "move": mouse = point(arg); frame(); break;
		case "up": release(); frame(); break;
		case "back":
			// Escape is held for one frame and released on the next.
			Input.SetKey(KeyCode.Escape, true);
			frame();
			Input.SetKey(KeyCode.Escape, false);
			frame();
			break;
		case "pause": Engine.Pause(true); break;
		// Resuming steps one frame at once.
		case "resume": Engine.Pause(false); frame(); break;
		case "show": show(); break;
		case "quit": Application.Quit(); break;
		default: output.WriteLine("unknown command: " + w[0]); break;
		}
		// Returns false once Engine.quitting is set, as after "quit".
		return !Engine.quitting;
	}

	void press(Vector3 p) { mouse = p; held = downNext = true; }

	void release() { held = false; upNext = true; }

	/// <summary>
	/// Invariant culture parses "0.5" the same on any locale; text that is not a number throws.
	/// </summary>
	static float num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Vector3 point(string s)
	{
		// Repeated spaces are ignored, and fewer than two numbers throws.
		string[] xy = s.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		return new Vector3(num(xy[0]), num(xy[1]), 0);
	}

	// The centre of an object's quad in the world (its position when it has no mesh).
	static Vector3 centre(GameObject go)
	{
		MeshFilter mf = go.GetComponent<MeshFilter>();
		Vector3 p = go.transform.position;
		// With no mesh, or an empty one, the transform position is used.
		if (mf == null || mf.sharedMesh == null || mf.sharedMesh.vertices.Length == 0) return p;
		Vector3[] v = mf.sharedMesh.vertices;
		Vector3 s = lossyScale(go.transform);
		// Takes the centre of the vertices' bounding box in local space, so x from −22 to 22 gives
		// 0. The scaled offset is then added to the position, without rotation.
		float x = (v.Min(a => a.x) + v.Max(a => a.x)) / 2, y = (v.Min(a => a.y) + v.Max(a => a.y)) / 2;
		return new Vector3(p.x + s.x * x, p.y + s.y * y, p.z);
	}

	static Vector3 lossyScale(Transform t)
	{
		Vector3 s = t.localScale;
		// Multiplies local scales up the parent chain, which matches the world scale only when
		// nothing is rotated.
		for (Transform p = t.parent; p != null; p = p.parent)
			s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
		return s;
	}

	// The scene's name, then each object that shows: name, position, alpha.
	public void show()
	{
		output.WriteLine(Application.loadedLevelName);
		// ToList copies the objects first, so the loop works on a snapshot.
		foreach (GameObject go in Engine.objects.ToList())
		{
			Renderer r = go.renderer;
			// Skips objects with no renderer, a disabled one, or alpha 0 or below.
			if (r == null || !r.enabled || r.material.color.a <= 0) continue;
			Vector3 p = go.transform.position;
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.#}, {2:0.#}, {3:0.#}) alpha {4:0.##}", go.name, p.x, p.y, p.z, r.material.color.a));
		}
	}

	public static void Main(string[] args)
	{
		// The first argument, if given, is the save directory; otherwise "save" is used.
		Host host = new Host(args.Length > 0 ? args[0] : "save", Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.run(line)) return;
		// End of input is handled as a quit command.
		host.run("quit");
	}
}
