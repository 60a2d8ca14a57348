/*
 * Builds and edits textured four-vertex quads on GameObjects. setupQuad does the core work: it
 * adds a MeshFilter and a MeshRenderer when either is missing and replaces the mesh on every call.
 * The create methods wrap setupQuad, add a texture from GetCacheTexture or a RenderTexture, and
 * set a world position. Textures go through the shared GameData texture cache, so a path that
 * loads is read from Resources once. The change methods edit an existing quad's shader, texture or
 * UVs without rebuilding its vertices.
 */
using UnityEngine;

/// <summary>
/// 板ポリ (4頂点) のゲームオブジェクトを作る。
/// 9つの float は width, height, z, offsetX, offsetY, u, v, uw, vh。
/// 頂点 0..3 = (x,y) (x+w,y) (x,y+h) (x+w,y+h)、uv 0..3 = (u,v) (u+uw,v) (u,v+vh) (u+uw,v+vh)。
/// </summary>
public class CreateGameObject {

	public const string DEFAULT_SHADER = "UnlitTransparent/RGBA";

	/// <summary>
	/// 名前のオブジェクトのシェーダーを差し替える
	/// </summary>
	public static void changeShader(Shader shader, string[] names){
		foreach(string name in names){
			// GameObject.Find returns null for a name with no active object, so such a name throws
			// here and the remaining names are not processed.
			GameObject.Find(name).renderer.material.shader = shader;
		}
	}

	public static void changeTextur(GameObject target, string path){
		target.renderer.material.mainTexture = GetCacheTexture(path);
	}

	public static void changeSizeUV(GameObject target, float u, float v, float uw, float vh){
		MeshFilter filter = target.GetComponent<MeshFilter>();
		// setupQuad gives each quad its own new Mesh, so editing sharedMesh here changes only this
		// quad's UVs and keeps its vertices.
		Mesh mesh = filter.sharedMesh;
		mesh.uv = quadUV(u, v, uw, vh);
		filter.sharedMesh = mesh;
	}

	/// <summary>
	/// 渡したオブジェクトにメッシュとテクスチャを作り直し、そのオブジェクトを返す
	/// </summary>
	public static GameObject createTextur(GameObject target, string path, bool visible,
		float width, float height, float z, float offsetX, float offsetY,
		float u, float v, float uw, float vh){
		// The mesh comes first because setupQuad creates the MeshRenderer whose material then
		// receives the texture.
		setupQuad(target, visible, width, height, z, offsetX, offsetY, u, v, uw, vh);
		target.renderer.material.mainTexture = GetCacheTexture(path);
		return target;
	}

	/// <summary>
	/// createTextur と同じ (作り直し)
	/// </summary>
	public static GameObject createTexturAgain(GameObject target, string path, bool visible,
		float width, float height, float z, float offsetX, float offsetY,
		float u, float v, float uw, float vh){
		return createTextur(target, path, visible, width, height, z, offsetX, offsetY, u, v, uw, vh);
	}

	/// <summary>
	/// 新しいオブジェクトを作って position [x, y, z] に置く
	/// </summary>
	public static GameObject createObjectAuto(string name, string path, bool visible,
		float width, float height, float z, float offsetX, float offsetY,
		float u, float v, float uw, float vh, float[] position){
		GameObject obj = new GameObject(name);
		createTextur(obj, path, visible, width, height, z, offsetX, offsetY, u, v, uw, vh);
		// position needs at least three elements and sets the object's world position, while the z
		// inside the mesh offsets the vertices from that point.
		obj.transform.position = new Vector3(position[0], position[1], position[2]);
		return obj;
	}

	/// <summary>
	/// createObjectAuto と同じで、テクスチャに RenderTexture を使う
	/// </summary>
	public static GameObject createRenderCameraTrxtureObject(string name, RenderTexture texture, bool visible,
		float width, float height, float z, float offsetX, float offsetY,
		float u, float v, float uw, float vh, float[] position){
		GameObject obj = new GameObject(name);
		setupQuad(obj, visible, width, height, z, offsetX, offsetY, u, v, uw, vh);
		obj.renderer.material.mainTexture = texture;
		obj.transform.position = new Vector3(position[0], position[1], position[2]);
		return obj;
	}

	/// <summary>
	/// GameData のキャッシュから、無ければ Resources から読んでキャッシュに足す
	/// </summary>
	public static Texture GetCacheTexture(string path){
		GameData gameData = GameData.getInstance();
		Texture texture = gameData.cacheTexture.get(path);
		// A path Resources cannot find loads null and caches null, so get returns null again and
		// each later call retries the load.
		if(texture == null){
			texture = (Texture)Resources.Load(path, typeof(Texture));
			gameData.cacheTexture.add(path, texture);
		}
		return texture;
	}

	/// <summary>
	/// 今のカメラの見える範囲全体を覆う黒い板 (テクスチャ無し、α1) を z に置く
	/// </summary>
	public static GameObject createFullViewObject(string name, float z){
		Camera camera = Camera.main;
		// orthographicSize is half the view height, so size 5 with aspect 1.6 gives a 10 by 16
		// quad, and the offsets -8 and -5 center it on the camera's x and y.
		float height = camera.orthographicSize * 2f;
		float width = height * camera.aspect;
		Vector3 camPos = camera.transform.position;

		GameObject obj = new GameObject(name);
		setupQuad(obj, true, width, height, 0f, -width * 0.5f, -height * 0.5f, 0f, 0f, 1f, 1f);
		obj.renderer.material.color = new Color(0f, 0f, 0f, 1f);
		obj.transform.position = new Vector3(camPos.x, camPos.y, z);
		return obj;
	}

	/// <summary>
	/// MeshFilter と MeshRenderer (無ければ足す) に板ポリを作る
	/// </summary>
	public static void setupQuad(GameObject target, bool visible,
		float width, float height, float z, float offsetX, float offsetY,
		float u, float v, float uw, float vh){
		MeshFilter filter = target.GetComponent<MeshFilter>();
		if(filter == null){
			filter = target.AddComponent<MeshFilter>();
		}
		MeshRenderer meshRenderer = target.GetComponent<MeshRenderer>();
		// The shader and white color are set only when the renderer is created, so a reused object
		// keeps any material changes made since.
		if(meshRenderer == null){
			meshRenderer = target.AddComponent<MeshRenderer>();
			meshRenderer.material.shader = Shader.Find(DEFAULT_SHADER);
			meshRenderer.material.color = new Color(1f, 1f, 1f, 1f);
		}

		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[]{
			new Vector3(offsetX, offsetY, z),
			new Vector3(offsetX + width, offsetY, z),
			new Vector3(offsetX, offsetY + height, z),
			new Vector3(offsetX + width, offsetY + height, z)
		};
		mesh.uv = quadUV(u, v, uw, vh);
		// Vertex 0 is bottom-left, 1 bottom-right, 2 top-left and 3 top-right. Both triangles run
		// clockwise seen from the -z side, which is the side Unity draws as the front.
		mesh.triangles = new int[]{ 0, 2, 1, 2, 3, 1 };
		filter.sharedMesh = mesh;

		// Visibility only toggles the renderer; the mesh is rebuilt either way.
		meshRenderer.enabled = visible;
	}

	/// <summary>
	/// UV corners follow the same order as the vertices, so (u, v) maps to the bottom-left corner.
	/// </summary>
	private static Vector2[] quadUV(float u, float v, float uw, float vh){
		return new Vector2[]{
			new Vector2(u, v),
			new Vector2(u + uw, v),
			new Vector2(u, v + vh),
			new Vector2(u + uw, v + vh)
		};
	}
}
