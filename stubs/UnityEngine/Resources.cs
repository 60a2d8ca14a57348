// Stand-in for the Unity engine: Resources.Load from a folder on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;

public static class Resources
{
	static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

	public static string root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

	public static Object Load(string path)
	{
		return Load(path, typeof(Object));
	}

	// The file path.* under root; the same object for the same file, as Unity returns.
	public static Object Load(string path, Type t)
	{
		string full = Path.Combine(root, path);
		string dir = Path.GetDirectoryName(full);
		string name = Path.GetFileName(full);
		if (!Directory.Exists(dir)) return null;
		string[] files = Directory.GetFiles(dir, name + ".*");
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string f in files) {
			if (Path.GetFileNameWithoutExtension(f) != name) continue;
			Object o;
			if (!loaded.TryGetValue(f, out o) || o == null) {
				o = Read(f);
				loaded[f] = o;
			}
			if (o != null && t.IsInstanceOfType(o)) return o;
		}
		return null;
	}

	static Object Read(string f)
	{
		Object o;
		switch (Path.GetExtension(f).ToLowerInvariant()) {
		// Only .xml, .json and .txt become TextAssets here; Unity also imports others, such as
		// .bytes and .csv.
		case ".xml":
		case ".json":
		case ".txt":
			TextAsset text = new TextAsset();
			text.text = File.ReadAllText(f, Encoding.UTF8);
			o = text;
			break;
		case ".png":
			o = ReadPng(f);
			break;
		case ".shader":
			o = new Shader();
			break;
		case ".wav":
			o = new AudioClip();
			break;
		default:
			return null;
		}
		o.name = Path.GetFileNameWithoutExtension(f);
		return o;
	}

	// Width and height from the PNG header (IHDR), else 1.
	static Texture2D ReadPng(string f)
	{
		Texture2D tex = new Texture2D();
		tex.width = 1;
		tex.height = 1;
		byte[] b = File.ReadAllBytes(f);
		if (b.Length >= 24 && b[12] == 'I' && b[13] == 'H' && b[14] == 'D' && b[15] == 'R') {
			tex.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
			tex.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
		}
		return tex;
	}

	internal static void Clear()
	{
		loaded.Clear();
	}
}
