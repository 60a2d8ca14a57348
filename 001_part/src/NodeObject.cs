using UnityEngine;

/// <summary>
/// レイアウトのスプライト一つ分：名前、親の名前、ゲームオブジェクトと配置情報。
/// </summary>
public class NodeObject {

	public string name { get; set; }

	public string parentName { get; set; }

	public GameObject self { get; set; }

	// [x, y, w, h]
	public float[] rectangle { get; set; }

	// [u, v, uw, vh]
	public float[] size { get; set; }

	// [x, y, z] ワールド座標
	public float[] translation { get; set; }

	/// <summary>
	/// 親に付けた後の translation のローカル座標 (モーションの dx, dy の基準)
	/// </summary>
	public Vector3 baseLocalPosition { get; set; }

	public NodeObject(string name, string parentName, GameObject self, float[] rectangle, float[] size, float[] translation){
		this.name = name;
		this.parentName = parentName;
		this.self = self;
		this.rectangle = rectangle;
		this.size = size;
		this.translation = translation;
		baseLocalPosition = new Vector3(translation[0], translation[1], translation[2]);
	}

	public bool visible {
		get {
			return self.renderer.enabled;
		}
		set {
			self.renderer.enabled = value;
		}
	}

	/// <summary>
	/// translation の位置へ移動する
	/// </summary>
	public void setTranslationGameObject(){
		self.transform.position = new Vector3(translation[0], translation[1], translation[2]);
		baseLocalPosition = self.transform.localPosition;
	}
}
