// Stand-in for the Unity engine: components (Transform, renderers, mesh filter, colliders, audio).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Component : Object
{
	internal GameObject owner;

	public GameObject gameObject { get { return owner; } }

	public Transform transform { get { return owner.transform; } }

	public Renderer renderer { get { return owner.renderer; } }

	public Camera camera { get { return owner.camera; } }

	public T GetComponent<T>() where T : Component
	{
		return owner.GetComponent<T>();
	}
}

public class Behaviour : Component
{
	public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool started;
}

// Translation and scale only, no rotation.
public class Transform : Component
{
	Vector3 local;
	Vector3 scale = Vector3.one;
	internal Transform parentTransform;
	internal List<Transform> children = new List<Transform>();

	internal Vector3 worldScale
	{
		get { return parentTransform == null ? scale : Vector3.Mul(parentTransform.worldScale, scale); }
	}

	public Vector3 position
	{
		get { return parentTransform == null ? local : parentTransform.position + Vector3.Mul(parentTransform.worldScale, local); }
		set { local = parentTransform == null ? value : Vector3.Div(value - parentTransform.position, parentTransform.worldScale); }
	}

	public Vector3 localPosition
	{
		get { return local; }
		set { local = value; }
	}

	public Vector3 localScale
	{
		get { return scale; }
		set { scale = value; }
	}

	// Keeps the world position (and world scale), as Unity does.
	public Transform parent
	{
		get { return parentTransform; }
		set {
			Vector3 p = position;
			Vector3 s = worldScale;
			if ((object)parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value == null ? null : value;
			if ((object)parentTransform != null) parentTransform.children.Add(this);
			position = p;
			scale = parentTransform == null ? s : Vector3.Div(s, parentTransform.worldScale);
		}
	}
}

public class Renderer : Component
{
	/// <summary>
	/// One material that is returned as it is; Unity's renderer.material gives each renderer its
	/// own copy on first access.
	/// </summary>
	public Material material { get; set; } = new Material(Shader.Find("Diffuse"));

	public bool enabled { get; set; } = true;
}

public class MeshRenderer : Renderer
{
}

public class MeshFilter : Component
{
	internal Mesh held;

	public Mesh mesh
	{
		// Makes an empty mesh when none is held, and otherwise returns the same object as
		// sharedMesh; Unity's mesh instead returns a per-filter copy of the shared mesh.
		get { if (held == null) held = new Mesh(); return held; }
		set { held = value; }
	}

	public Mesh sharedMesh
	{
		get { return held; }
		set { held = value; }
	}
}

public class Collider : Component
{
}

public class BoxCollider : Collider
{
}

// No sound device: a played clip is printed.
public class AudioSource : Behaviour
{
	public AudioClip clip { get; set; }

	public void PlayOneShot(AudioClip c)
	{
		if (c == null) return;
		Console.WriteLine("se: " + c.name);
	}
}
