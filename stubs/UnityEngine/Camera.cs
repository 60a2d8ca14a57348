// Stand-in for the Unity engine: an orthographic Camera looking along +z.
namespace UnityEngine;

public class Camera : Behaviour
{
	float? fixedAspect;

	// The camera on the live object named "Main Camera".
	public static Camera main
	{
		get {
			GameObject go = GameObject.Find("Main Camera");
			return go == null ? null : go.camera;
		}
	}

	public bool orthographic { get; set; }

	public float orthographicSize { get; set; } = 5;

	// Screen.width / Screen.height until set.
	public float aspect
	{
		get { return fixedAspect ?? (float)Screen.width / Screen.height; }
		set { fixedAspect = value; }
	}

	public RenderTexture targetTexture { get; set; }

	// Screen pixels (0,0 bottom-left) to a ray from the camera's z along +z.
	public Ray ScreenPointToRay(Vector3 p)
	{
		Vector3 c = transform.position;
		float h = 2 * orthographicSize;
		float w = h * aspect;
		Ray ray = new Ray();
		ray.origin = new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z);
		ray.direction = new Vector3(0, 0, 1);
		return ray;
	}

	// World to screen pixels; z is the distance from the camera along z.
	public Vector3 WorldToScreenPoint(Vector3 p)
	{
		Vector3 c = transform.position;
		float h = 2 * orthographicSize;
		float w = h * aspect;
		return new Vector3(((p.x - c.x) / w + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
	}
}
