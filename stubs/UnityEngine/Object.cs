// Stand-in for the Unity engine: the base Object (names, Destroy, Unity's null rule).
namespace UnityEngine;

public class Object
{
	string objectName = "";
	internal bool destroyed;

	// A component's name is its GameObject's name, as in Unity.
	public string name
	{
		get { return this is Component c ? c.gameObject.name : objectName; }
		set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
	}

	// Removes at once: a GameObject with its children and components, or one component.
	public static void Destroy(Object o)
	{
		if (o == null) return;
		if (o is GameObject go) {
			go.DestroyAll();
			return;
		}
		o.destroyed = true;
		if (o is Component c) {
			c.gameObject.components.Remove(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Remove(mb);
		}
	}

	// A destroyed Object compares equal to null.
	public static bool operator ==(Object a, Object b)
	{
		bool aNull = (object)a == null || a.destroyed;
		bool bNull = (object)b == null || b.destroyed;
		if (aNull || bNull) return aNull && bNull;
		return ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b)
	{
		return !(a == b);
	}

	public static implicit operator bool(Object o)
	{
		return o != null;
	}

	public override bool Equals(object other)
	{
		if (other != null && !(other is Object)) return false;
		return this == (Object)other;
	}

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}
}
