// Stand-in for the Unity engine: Vector2, Vector3, Color, Ray, RaycastHit.
namespace UnityEngine;

public struct Vector2
{
	public float x;
	public float y;

	public Vector2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}
}

public struct Vector3
{
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

	public static Vector3 one { get { return new Vector3(1, 1, 1); } }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }

	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

	public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }

	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

	// Component-wise, for the transform.
	internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

	internal static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
}

public struct Color
{
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public Color(float r, float g, float b) : this(r, g, b, 1)
	{
	}

	public static Color white { get { return new Color(1, 1, 1, 1); } }

	public static Color black { get { return new Color(0, 0, 0, 1); } }
}

public struct Ray
{
	public Vector3 origin { get; set; }

	/// <summary>
	/// Kept as given, unlike Unity's Ray, which normalizes its direction.
	/// </summary>
	public Vector3 direction { get; set; }
}

public struct RaycastHit
{
	public Collider collider { get; internal set; }

	public float distance { get; set; }

	public Vector3 point { get; set; }
}
