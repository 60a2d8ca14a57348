// Stand-in for the Unity engine: Input, set by the host for each frame.
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
	None = 0,
	Backspace = 8,
	Tab = 9,
	Return = 13,
	Escape = 27,
	Space = 32,
}

public static class Input
{
	static Vector3 mouse;
	static bool mouseDown;
	static bool mouseHeld;
	static bool mouseUp;
	static HashSet<KeyCode> keys = new HashSet<KeyCode>();

	// Button 0 only.
	public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

	public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

	public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

	/// <summary>
	/// z is whatever the host passed to SetMouse; in Unity, it is always 0.
	/// </summary>
	public static Vector3 mousePosition { get { return mouse; } }

	public static bool GetKey(KeyCode key) { return keys.Contains(key); }

	// Host side.
	public static void SetMouse(Vector3 pos, bool down, bool held, bool up)
	{
		mouse = pos;
		mouseDown = down;
		mouseHeld = held;
		mouseUp = up;
	}

	public static void SetKey(KeyCode key, bool held)
	{
		if (held) keys.Add(key); else keys.Remove(key);
	}

	// Down and up last one frame.
	internal static void EndFrame()
	{
		mouseDown = false;
		mouseUp = false;
	}

	internal static void Clear()
	{
		SetMouse(Vector3.zero, false, false, false);
		keys.Clear();
	}
}
