using System;
using System.Collections;
using UnityEngine;

public class Scene_temp_MouseClick : MonoBehaviour
{
	private NodeObject nodeObject;
	private ArrayList nodeObjectArray;

	private string[] mouseTarget;

	private RaycastHit hit;

	private string currentModeSelected;
	private string currentModeStands;

	private int nextSceneNum;

	public bool mouseClickOn{ get; set;}

	public bool nextFlg{ get; set;}

	public bool endOn{ get; set;}

	// Use this for initialization
	void Start ()
	{
		init ();

		mouseTarget = new string[]{ "・お店:有効", "・図鑑:有効", "・栽培:有効", "・解説:有効" };
		// Must run after init(), which clears this list, and expects a Scene_mode00 component on
		// the object named "Main Camera".
		nodeObjectArray = GameObject.Find ("Main Camera").GetComponent<Scene_mode00> ().nodeObjectArray;

	}

	private void init ()
	{
		nodeObject = null;
		nodeObjectArray = null;

		mouseTarget = null;

		// The growing mode starts as the current mode, so its highlight is the one cleared on the
		// first choice.
		currentModeSelected = "・栽培:選択";
		currentModeStands = "・栽培:有効";

		nextSceneNum = 0;

		mouseClickOn = false;
		nextFlg = false;
		endOn = false;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Colliders are added once, only after mouseClickOn becomes true; endOn keeps later frames
		// from adding a second BoxCollider to each button.
		if (mouseClickOn && !endOn) {
			setCollider ();
			endOn = true;
		}

		//マウスをクリックしたら
		if (Input.GetMouseButtonDown (0)) {
			//クリックした位置に対してRayを飛ばす
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			//Rayの当たったオブジェクトの情報を格納する変数
			//Rayの飛ばせる距離
			if (Physics.Raycast (ray, out hit, 1000)) {
				//当たったオブジェクトの名前
				targetMatch (hit);
			}
			
			
		}

		// The scene index maps 0 to growing, 1 to shop, 2 to encyclopedia and 3 to guide, matching
		// the click handlers; any other value loads nothing.
		if (nextFlg) {

			switch (nextSceneNum) {
			case 0:
				Application.LoadLevel ("Scene_mode00");
				break;
			case 1:
				Application.LoadLevel ("Scene_mode01");
				break;
			case 2:
				Application.LoadLevel ("Scene_mode02");
				break;
			case 3:
				Application.LoadLevel ("Scene_mode03");
				break;
			}

		}
	}

	/// <summary>
	/// コライダー追加
	/// </summary>
	private void setCollider(){
		
		foreach (string targetName in mouseTarget) {

			nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, targetName);

			// Only visible buttons get a collider, so hidden buttons can never be hit by the ray.
			if (nodeObject.visible) {
				nodeObject.self.AddComponent<BoxCollider> ();
			}
		}
	}

	/// <summary>
	/// コライダー削除
	/// </summary>
	private void removeCollider(){
		
		foreach (string targetName in mouseTarget) {

			nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, targetName);
			Destroy (nodeObject.self.GetComponent<BoxCollider> ());
		}
	}

	/// <summary>
	/// 当たり判定
	/// </summary>
	/// <param name="hit">Hit.</param>
	private void targetMatch(RaycastHit hit){

		foreach (string targetName in mouseTarget) {

			// A button is matched by its exact GameObject name, so a renamed object stops
			// responding.
			if(hit.collider.gameObject.name.Equals(targetName)){

				selectMouseEvent(targetName);
			}

		}

	}

	/// <summary>
	/// ターゲット分岐処理
	/// </summary>
	/// <param name="targetName">Target name.</param>
	private void selectMouseEvent(string targetName){

		switch (targetName) {

		case "・お店:有効":

			onOmiseClick ();

			break;

		case "・図鑑:有効":
			
			onZukanClick ();

			break;

		case "・栽培:有効":
			
			onSaibaiClick ();

			break;

		case "・解説:有効":

			onKaisetuClick ();

			break;

		}
	}
		
	/// <summary>
	/// お店クリック
	/// </summary>
	private void onOmiseClick(){

		// Colliders are removed first so that clicks made while the screen fades out cannot start
		// a second selection.
		removeCollider ();

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・お店:選択");
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・お店:有効");
		nodeObject.visible = false;

		// The current mode's button is set back to its plain state and its highlight hidden, so
		// only the chosen button stays highlighted.
		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeStands);
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeSelected);
		nodeObject.visible = false;

		nextSceneNum = 1;

		// This only starts the fade; the new scene loads later, in Update, once nextFlg is true.
		GetComponent<Scene_mode_base>().seqFadeOut(true);

	}

	/// <summary>
	/// 図鑑クリック
	/// </summary>
	private void onZukanClick(){

		removeCollider ();

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・図鑑:選択");
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・図鑑:有効");
		nodeObject.visible = false;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeStands);
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeSelected);
		nodeObject.visible = false;

		nextSceneNum = 2;

		GetComponent<Scene_mode_base>().seqFadeOut(true);
	}

	/// <summary>
	/// 栽培クリック
	/// </summary>
	private void onSaibaiClick(){

		removeCollider ();

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・栽培:選択");
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・栽培:有効");
		nodeObject.visible = false;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeStands);
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeSelected);
		nodeObject.visible = false;

		nextSceneNum = 0;

		GetComponent<Scene_mode_base>().seqFadeOut(true);
	}

	/// <summary>
	/// 解説クリック
	/// </summary>
	private void onKaisetuClick(){

		removeCollider ();

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・解説:選択");
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・解説:有効");
		nodeObject.visible = false;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeStands);
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeSelected);
		nodeObject.visible = false;

		nextSceneNum = 3;

		GetComponent<Scene_mode_base>().seqFadeOut(true);

	}
}
