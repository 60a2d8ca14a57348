/*
 * Draws number sprites cut from texture atlases and rebuilds them every frame: callers clear with
 * removeAll, queue digits with add, and update turns the queue into quads. Each InitParam gets one
 * parent object at the manager's z, and digits become its children, placed relative to it. Quad
 * objects are kept by queue position and reused, so the object count follows the latest queue
 * length.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 数字の表示。add で並べた数字だけを update で板ポリにして出す (毎フレーム removeAll から積み直す)。
/// 数字は InitParam ごとの親 "_" + name の子で、位置は親からの相対。
/// </summary>
public class PMNumberManager {

	public class InitParam {
		public string name;
		public Shader shader;
		public RaAnimData animData;
		public Texture texture;
	}

	private class NumberEntry {
		public InitParam param;
		public string anim;
		public float[] rect;
		public Vector2 pos;
		public float scale;
	}

	// テクスチャが小さい (仮画像) ときのアトラスの大きさ
	private const float DEFAULT_ATLAS_SIZE = 1024f;

	private static PMNumberManager instance = null;

	private float z;
	private List<InitParam> paramList;
	private List<GameObject> parents;
	private List<float[]> atlasSizes;
	private List<NumberEntry> entries;
	private List<GameObject> digitObjects;

	private PMNumberManager(float z, List<InitParam> paramList){
		this.z = z;
		this.paramList = paramList;
		parents = new List<GameObject>();
		atlasSizes = new List<float[]>();
		entries = new List<NumberEntry>();
		digitObjects = new List<GameObject>();

		foreach(InitParam param in paramList){
			GameObject parent = new GameObject("_" + param.name);
			parent.transform.position = new Vector3(0f, 0f, z);
			parents.Add(parent);

			float w = 0f;
			float h = 0f;
			if(param.texture != null){
				w = param.texture.width;
				h = param.texture.height;
			}
			// If the texture is missing or smaller than the animation's extent, UVs are computed
			// against 1024 by 1024 instead.
			if(w < param.animData.extentWidth || h < param.animData.extentHeight){
				w = DEFAULT_ATLAS_SIZE;
				h = DEFAULT_ATLAS_SIZE;
			}
			atlasSizes.Add(new float[]{ w, h });
		}
	}

	public static void initialize(float z, List<InitParam> paramList){
		instance = new PMNumberManager(z, paramList);
	}

	public static PMNumberManager getInstance(){
		return instance;
	}

	public void removeAll(){
		entries.Clear();
	}

	/// <summary>
	/// anim のフレームの数字を親からの位置 pos に積む (angle は使わない)
	/// </summary>
	public void add(string anim, Vector2 pos, float angle, float scale){
		foreach(InitParam param in paramList){
			// The first InitParam whose animData has this frame wins; an unknown frame name adds
			// nothing.
			float[] rect = param.animData.getFrame(anim);
			if(rect != null){
				NumberEntry entry = new NumberEntry();
				entry.param = param;
				entry.anim = anim;
				entry.rect = rect;
				entry.pos = pos;
				entry.scale = scale;
				entries.Add(entry);
				return;
			}
		}
	}

	/// <summary>
	/// 積んだ数字の分だけ板を作り直し (使い回し)、余った板は消す
	/// </summary>
	public void update(float deltaTime){
		for(int i = 0; i < entries.Count; i++){
			NumberEntry entry = entries[i];
			// Looking up the entry's InitParam by reference gives the index shared by parents and
			// atlasSizes.
			int p = paramList.IndexOf(entry.param);
			float atlasW = atlasSizes[p][0];
			float atlasH = atlasSizes[p][1];
			// rect is [x, y, w, h] in atlas pixels. Example: atlas 256 with rect [32, 0, 16, 24]
			// gives u 0.125 and v 1 - 24/256 = 0.90625, a UV size of 0.0625 by 0.09375, and a quad
			// centered on its position.
			float[] rect = entry.rect;

			GameObject obj;
			if(i < digitObjects.Count){
				obj = digitObjects[i];
			}else{
				obj = new GameObject("_" + entry.param.name + "_" + i);
				digitObjects.Add(obj);
			}
			// 名前にフレーム名 (どの数字か) を付ける
			obj.name = "_" + entry.param.name + "_" + i + ":" + entry.anim;

			// アトラスは左上原点、uv は左下原点
			CreateGameObject.setupQuad(obj, true,
				rect[2], rect[3], 0f, -rect[2] * 0.5f, -rect[3] * 0.5f,
				rect[0] / atlasW, 1f - (rect[1] + rect[3]) / atlasH, rect[2] / atlasW, rect[3] / atlasH);
			// Shader and texture are set on every update because a reused object may last have
			// shown a digit from another InitParam.
			obj.renderer.material.shader = entry.param.shader;
			obj.renderer.material.mainTexture = entry.param.texture;

			// The object is reparented each time for the same reason, and localPosition is then
			// relative to that parent.
			obj.transform.parent = parents[p].transform;
			obj.transform.localPosition = new Vector3(entry.pos.x, entry.pos.y, 0f);
			obj.transform.localScale = new Vector3(entry.scale, entry.scale, 1f);
		}

		// Objects beyond the current queue length are destroyed from the end, so the remaining
		// indexes stay aligned with the queue.
		for(int i = digitObjects.Count - 1; i >= entries.Count; i--){
			Object.Destroy(digitObjects[i]);
			digitObjects.RemoveAt(i);
		}
	}
}
