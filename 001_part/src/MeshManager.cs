/*
 * Keeps textured quads addressed by integer handles. initialize registers textures by name and
 * sets the shader and base z. add creates a hidden quad and returns its list index. update
 * rebuilds the mesh of each listed quad and places it on every call. destroy removes all quads and
 * empties the list, so handles start again from 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ハンドルで扱う板ポリの描画。initialize でテクスチャを名前で持ち、add で一枚作り、
/// update で毎回 uv・中心・位置・拡大・大きさ・α を当てる。
/// </summary>
public class MeshManager {

	public class InitParam {
		public Texture texture;
		public string name;
	}

	public struct MeshData {
		public int texIndex;
		public float beginU;
		public float endU;
		public float beginV;
		public float endV;
		public float centerX;
		public float centerY;
		public float width;
		public float height;

		public MeshData(int texIndex, float beginU, float endU, float beginV, float endV,
			float centerX, float centerY, float width, float height){
			this.texIndex = texIndex;
			this.beginU = beginU;
			this.endU = endU;
			this.beginV = beginV;
			this.endV = endV;
			this.centerX = centerX;
			this.centerY = centerY;
			this.width = width;
			this.height = height;
		}
	}

	public class UpdateParam {
		public int handle;
		public float beginU;
		public float endU;
		public float beginV;
		public float endV;
		public float centerX;
		public float centerY;
		public float posX;
		public float posY;
		public float posZ;
		public float sclX;
		public float sclY;
		public float width;
		public float height;
		public float alpha;
	}

	private float z;
	private Shader shader;
	private Dictionary<string, Texture> textures;
	private List<GameObject> meshObjects;

	public MeshManager(float z){
		this.z = z;
		shader = null;
		textures = new Dictionary<string, Texture>();
		meshObjects = new List<GameObject>();
	}

	public void initialize(Shader shader, List<InitParam> paramList, float z){
		this.shader = shader;
		this.z = z;
		foreach(InitParam param in paramList){
			// A repeated name replaces the earlier texture; quads already created keep their own.
			textures[param.name] = param.texture;
		}
	}

	/// <summary>
	/// name のテクスチャで板を一枚作ってハンドルを返す (0, 1, 2 ...)。update まで表示しない。
	/// </summary>
	public int add(string name){
		// The handle is the list index, so a handle stays valid until destroy clears the list.
		int handle = meshObjects.Count;
		GameObject obj = new GameObject("_mesh_" + name + "_" + handle);
		CreateGameObject.setupQuad(obj, false, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f);
		obj.renderer.material.shader = shader;
		// An unregistered name throws KeyNotFoundException from the dictionary.
		obj.renderer.material.mainTexture = textures[name];
		obj.transform.position = new Vector3(0f, 0f, z);
		meshObjects.Add(obj);
		return handle;
	}

	/// <summary>
	/// 各ハンドルの板を置く。頂点は中心 (centerX, centerY) を原点に左下から width x height。
	/// α か拡大が 0 なら描画しない。
	/// </summary>
	public void update(List<UpdateParam> paramList){
		foreach(UpdateParam param in paramList){
			GameObject obj = meshObjects[param.handle];

			// Zero alpha, or zero scale on either axis, disables the renderer instead of drawing
			// an invisible quad.
			bool visible = !(param.alpha == 0f || param.sclX == 0f || param.sclY == 0f);
			// The offsets put the pivot at the origin: width 100 with centerX 30 places the
			// vertices from x -30 to 70, and the UV span is end minus begin.
			CreateGameObject.setupQuad(obj, visible,
				param.width, param.height, 0f, -param.centerX, -param.centerY,
				param.beginU, param.beginV, param.endU - param.beginU, param.endV - param.beginV);

			// posZ is relative to the manager's z.
			obj.transform.position = new Vector3(param.posX, param.posY, z + param.posZ);
			obj.transform.localScale = new Vector3(param.sclX, param.sclY, 1f);

			Color c = obj.renderer.material.color;
			// Only alpha changes; the color channels already on the material stay.
			obj.renderer.material.color = new Color(c.r, c.g, c.b, param.alpha);
		}
	}

	/// <summary>
	/// 板をすべて消す
	/// </summary>
	public void destroy(){
		foreach(GameObject obj in meshObjects){
			Object.Destroy(obj);
		}
		meshObjects.Clear();
	}
}
