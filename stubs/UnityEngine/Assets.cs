// Stand-in for the Unity engine: assets (Material, Shader, textures, TextAsset, AudioClip, Mesh).
using System.Collections.Generic;

namespace UnityEngine;

public class Material : Object
{
	public Material(Shader s)
	{
		shader = s;
	}

	public Color color { get; set; } = Color.white;

	public Texture mainTexture { get; set; }

	public Shader shader { get; set; }
}

public class Shader : Object
{
	static Dictionary<string, Shader> builtIn = new Dictionary<string, Shader>();

	// A built-in shader of that name, one a name.
	public static Shader Find(string name)
	{
		Shader s;
		if (!builtIn.TryGetValue(name, out s)) {
			s = new Shader();
			s.name = name;
			builtIn[name] = s;
		}
		return s;
	}
}

public class Texture : Object
{
	public int width { get; set; }

	public int height { get; set; }
}

public class Texture2D : Texture
{
}

public class RenderTexture : Texture
{
	public RenderTexture(int w, int h, int depth)
	{
		width = w;
		height = h;
	}
}

public class TextAsset : Object
{
	public string text { get; internal set; }
}

public class AudioClip : Object
{
}

// The arrays are copies both ways, as in Unity.
public class Mesh : Object
{
	internal Vector3[] verts = new Vector3[0];
	Vector2[] uvs = new Vector2[0];
	int[] tris = new int[0];

	public Vector3[] vertices
	{
		get { return (Vector3[])verts.Clone(); }
		set { verts = (Vector3[])value.Clone(); }
	}

	public Vector2[] uv
	{
		get { return (Vector2[])uvs.Clone(); }
		set { uvs = (Vector2[])value.Clone(); }
	}

	public int[] triangles
	{
		get { return (int[])tris.Clone(); }
		set { tris = (int[])value.Clone(); }
	}
}
