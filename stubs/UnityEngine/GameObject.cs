// Stand-in for the Unity engine: GameObject and the scene's object registry.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object
{
	internal List<Component> components = new List<Component>();
	Transform ownTransform;

	public GameObject(string name)
	{
		this.name = name;
		ownTransform = new Transform();
		ownTransform.owner = this;
		components.Add(ownTransform);
		Engine.gameObjects.Add(this);
	}

	// The first live object of that name, in creation order.
	public static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.gameObjects) {
			if (go.name == name) return go;
		}
		return null;
	}

	public Transform transform { get { return ownTransform; } }

	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public Camera camera { get { return GetComponent<Camera>(); } }

	public T GetComponent<T>() where T : Component
	{
		foreach (Component c in components) {
			if (c is T t) return t;
		}
		return null;
	}

	public T AddComponent<T>() where T : Component
	{
		return (T)AddComponent(typeof(T));
	}

	// Creates the component and runs its Awake at once. A second MeshFilter or Renderer is refused.
	public Component AddComponent(Type t)
	{
		if (t == typeof(MeshFilter) && GetComponent<MeshFilter>() != null) return null;
		if (typeof(Renderer).IsAssignableFrom(t) && GetComponent<Renderer>() != null) return null;
		Component c = (Component)Activator.CreateInstance(t, true);
		c.owner = this;
		components.Add(c);
		if (c is MonoBehaviour mb) {
			Engine.behaviours.Add(mb);
			Engine.Send(mb, "Awake");
		}
		return c;
	}

	// Destroys the children first, then this object and its components.
	internal void DestroyAll()
	{
		if (destroyed) return;
		foreach (Transform child in ownTransform.children.ToArray()) {
			child.gameObject.DestroyAll();
		}
		destroyed = true;
		foreach (Component c in components) {
			c.destroyed = true;
			if (c is MonoBehaviour mb) Engine.behaviours.Remove(mb);
		}
		if ((object)ownTransform.parentTransform != null) ownTransform.parentTransform.children.Remove(ownTransform);
		Engine.gameObjects.Remove(this);
	}
}
