// Stand-in for the Unity engine: Physics.Raycast against box colliders, along +z.
namespace UnityEngine;

public static class Physics
{
	static Vector3[] unitBox = {
		new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, 0.5f, 0.5f),
	};

	// The box is the mesh's vertex bounds in world space (a unit box without a mesh). The nearest
	// near face within distance along z wins.
	public static bool Raycast(Ray r, out RaycastHit hit, float distance)
	{
		hit = new RaycastHit();
		bool found = false;
		foreach (GameObject go in Engine.gameObjects) {
			Collider col = go.GetComponent<Collider>();
			if (col == null) continue;
			MeshFilter mf = go.GetComponent<MeshFilter>();
			Vector3[] verts = unitBox;
			if (mf != null && mf.held != null && mf.held.verts.Length > 0) verts = mf.held.verts;
			Vector3 wp = go.transform.position;
			Vector3 ws = go.transform.worldScale;
			Vector3 min = wp + Vector3.Mul(ws, verts[0]);
			Vector3 max = min;
			foreach (Vector3 v in verts) {
				Vector3 p = wp + Vector3.Mul(ws, v);
				min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
				max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
			}
			Vector3 o = r.origin;
			if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y) continue;
			float d = min.z - o.z;
			if (d < 0 || d > distance) continue;
			if (found && d >= hit.distance) continue;
			found = true;
			hit.collider = col;
			hit.distance = d;
			hit.point = new Vector3(o.x, o.y, min.z);
		}
		return found;
	}
}
