/*
 * Handles mouse input for the cultivation scene. On the first frame with mouseClickOn set, it adds
 * box colliders to the visible footer buttons. After that, each left click casts a ray from the
 * main camera and matches the hit object's name against the footer buttons and the scene targets
 * (feed button, dialogs, grown nameko, mold). A footer click swaps that button's "有効"/"選択" nodes,
 * removes the footer colliders, records a scene number and starts a fade out; Update loads that
 * scene once nextFlg is true. Every node lookup goes through ArrayUtil.getNodeObject on the list
 * taken from Scene_mode00 in Start, and nodeObject is scratch space that each lookup overwrites.
 */
using System;
using System.Collections;
using UnityEngine;

public class Scene_mode00_MouseClick : MonoBehaviour
{
	/// <summary>
	/// Scratch reference reassigned by every lookup; no method relies on its value from an earlier
	/// call.
	/// </summary>
	protected NodeObject nodeObject;
	protected ArrayList nodeObjectArray;

	/// <summary>
	/// Footer button names; setCollider, removeCollider and targetMatch iterate it, so it stays
	/// null until Start fills it.
	/// </summary>
	private string[] mouseTarget;

	private RaycastHit hit;

	/// <summary>
	/// Node names of this scene's own footer button in its selected and enabled states; footer
	/// handlers show the enabled one and hide the selected one when leaving.
	/// </summary>
	protected string currentModeSelected;
	protected string currentModeStands;

	/// <summary>
	/// Picks the scene Update loads: 0 to 3 map to Scene_mode00 to Scene_mode03, and any other
	/// value loads nothing.
	/// </summary>
	private int nextSceneNum;

	/// <summary>
	/// Set from outside; the first Update with this true and endOn false adds the colliders.
	/// </summary>
	public bool mouseClickOn{ get; set;}

	/// <summary>
	/// While true, Update calls Application.LoadLevel on every frame.
	/// </summary>
	public bool nextFlg{ get; set;}

	public bool endOn{ get; set;}

	// Scene_mode00.Awake may narrow it before Start runs
	public int rayRange{ get; set;} = 1000;

	/// <summary>
	/// True from the feed button click until the feed dialog itself is clicked.
	/// </summary>
	public bool feedDialogFlg{ get; private set;}

	// 開いているダイアログ（※ダイアログの子）
	private string dialogName;

	// 栽培の説明中
	private bool tutorialFlg;

	/// <summary>
	/// openDialog makes exactly one of these three visible and hides the other two.
	/// </summary>
	private string[] dialogTarget = new string[]{ "・ダイアログ:エサ", "・ダイアログ:図鑑", "・ダイアログ:カビ" };

	// Use this for initialization
	protected virtual void Start ()
	{
		// Resets every field first, so the assignments below must follow it.
		init ();

		mouseTarget = new string[]{ "・お店:有効", "・図鑑:有効", "・栽培:有効", "・解説:有効" };
		// Must run after init(), which clears this list; the scene's own component (Scene_mode00
		// on the object named "Main Camera" here) gives it.
		nodeObjectArray = sceneNodeObjectArray ();

	}

	private void init ()
	{
		nodeObject = null;
		nodeObjectArray = null;

		mouseTarget = null;

		// Defaults mark the cultivation button as this scene's mode.
		currentModeSelected = "・栽培:選択";
		currentModeStands = "・栽培:有効";

		nextSceneNum = 0;

		mouseClickOn = false;
		nextFlg = false;
		endOn = false;
		feedDialogFlg = false;
		dialogName = string.Empty;
		tutorialFlg = false;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// endOn makes this run once; without it AddComponent would stack a new collider on every
		// frame.
		if (mouseClickOn && !endOn) {
			setCollider ();
			endOn = true;
		}

		//マウスをクリックしたら（説明中は受け付けない）
		if (Input.GetMouseButtonDown (0) && !(GetComponent<seqToTutorial> () != null && GetComponent<seqToTutorial> ().tutorial_active ())) {
			//クリックした位置に対してRayを飛ばす
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			//Rayの当たったオブジェクトの情報を格納する変数
			//Rayの飛ばせる距離
			if (Physics.Raycast (ray, out hit, rayRange)) {
				//当たったオブジェクトの名前
				targetMatch (hit);
			}
			
			
		}

		// 説明が終わったら説明中フラグを戻す
		if (tutorialFlg && !GetComponent<seqToTutorial> ().tutorial_active ()) {
			// Clears both this flag and the copy on Scene_mode00 once the tutorial sequence
			// reports it is no longer active.
			tutorialFlg = false;
			GetComponent<Scene_mode00> ().tutorialFlg = false;
		}

		// Only nextSceneNum values 0 to 3 have a case; any other value loads nothing.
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
		
		// Only footer nodes that are visible at that moment get a collider, so hidden buttons
		// cannot be hit; the scene hook runs afterwards.
		foreach (string targetName in mouseTarget) {

			nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, targetName);

			if (nodeObject.visible) {
				nodeObject.self.AddComponent<BoxCollider> ();
			}
		}

		sceneSetCollider ();
	}

	/// <summary>
	/// コライダー削除
	/// </summary>
	private void removeCollider(){
		
		// Removes the collider from every footer node, visible or not.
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

		// A footer match runs its handler, but sceneTargetMatch still runs for every hit name,
		// footer names included.
		foreach (string targetName in mouseTarget) {

			if(hit.collider.gameObject.name.Equals(targetName)){

				selectMouseEvent(targetName);
			}

		}

		// フッター以外はシーンの処理へ
		sceneTargetMatch (hit.collider.gameObject.name);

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

		// Dropping the footer colliders first keeps a second footer click from registering during
		// the fade.
		removeCollider ();

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・お店:選択");
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,"・お店:有効");
		nodeObject.visible = false;

		// From this scene, clicking お店 shows お店:選択 and hides お店:有効, then shows 栽培:有効 and hides
		// 栽培:選択.
		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeStands);
		nodeObject.visible = true;

		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,currentModeSelected);
		nodeObject.visible = false;

		nextSceneNum = 1;

		// Only starts the fade; the scene load itself happens later in Update, once nextFlg is
		// true.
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

		// 0 reloads Scene_mode00, the scene this component runs in.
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

	/// <summary>
	/// このシーンのノード（フッターもここから探す）
	/// </summary>
	protected virtual ArrayList sceneNodeObjectArray ()
	{
		// Depends on an object named "Main Camera" carrying a Scene_mode00 component.
		return GameObject.Find ("Main Camera").GetComponent<Scene_mode00> ().nodeObjectArray;
	}

	/// <summary>
	/// フッター以外のコライダー追加
	/// </summary>
	protected virtual void sceneSetCollider ()
	{
		// エサボタンはエサ切れのとき resetFeedButton で押せるようになる
	}

	/// <summary>
	/// フッター以外の当たり判定
	/// </summary>
	protected virtual void sceneTargetMatch (string targetName)
	{
		// The open-dialog check comes first and returns, so a dialog click never reaches the feed,
		// harvest or mold checks; while a dialog is open, rayRange is 10.
		GameData gameData = GameData.getInstance ();

		//開いているダイアログ
		if (targetName.Equals (dialogName)) {

			switch (targetName) {

			// "・ダイアログ:カビ" has no case here, so clicking it only plays the sound and closes the
			// dialog.
			case "・ダイアログ:エサ":
				gameData.feeding ();
				feedDialogFlg = false;

				// エサが切れるまで押せない（resetFeedButton で戻す）
				nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, "・エサ:有効");
				// The feed button stays unclickable until resetFeedButton adds a collider again.
				Destroy (nodeObject.self.GetComponent<BoxCollider> ());
				break;

			case "・ダイアログ:図鑑":
				GetComponent<Scene_mode00> ().newDictEndFlg = true;

				// 全種類生まれていればコンプ
				int flag = 2;
				for (int k = 1; k <= GameData.NAMEKO_KINDS; k++) {
					if (gameData.bornFlagAtIndex (k) == 0) {
						flag = 0;
					}
				}
				gameData.setGameFlagAtIndex (4, flag);
				break;
			}

			SoundUtil.soundPlayOnShotNamekoSE (1);
			closeDialog ();
			return;
		}

		//エサボタン
		if (targetName.Equals ("・エサ:有効")) {

			// Shows the pressed state and opens the feed dialog; its collider remains, but the ray
			// range limit applies while the dialog is open.
			nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, "・エサ:選択");
			nodeObject.visible = true;

			nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, "・エサ:有効");
			nodeObject.visible = false;

			SoundUtil.soundPlayOnShotNamekoSE (1);
			feedDialogFlg = true;
			openDialog ("・ダイアログ:エサ");
			return;
		}

		//なめこ収穫
		ArrayList namekoItems = gameData.namekoItems;
		// Each item is matched by the name that getBindGameObjectName(i) gives for its own index;
		// destroying the collider stops a second harvest until namekoClickOn adds one again.
		for (int i = 0; i < namekoItems.Count; i++) {

			GameDataNameko nameko = (GameDataNameko)namekoItems [i];
			if (targetName.Equals (nameko.getBindGameObjectName (i))) {

				nameko.mode = 2;
				nameko.soundFlg = true;
				nameko.removeIdolMotion ();
				nameko.namekoHarvest ();
				Destroy (ArrayUtil.getNodeObject (nodeObjectArray, targetName).self.GetComponent<BoxCollider> ());
				SoundUtil.soundPlayOnShotNamekoSE (2);
			}
		}

		//カビ取り
		for (int i = 0; i < 3; i++) {

			// Checks three mold slots; i = 0 gives "・カビ_1:本体" and sets that slot's mold item to 0.
			if (targetName.Equals (moldName (i))) {

				gameData.setMoldItemIndex (i, 0);
				moldClickOff (i);
				SoundUtil.soundPlayOnShotNamekoSE (2);
			}
		}
	}

	/// <summary>
	/// 図鑑に新しく載ったダイアログ
	/// </summary>
	public void startNewDictDialog ()
	{
		openDialog ("・ダイアログ:図鑑");
	}

	/// <summary>
	/// カビの説明ダイアログ
	/// </summary>
	public void startMoldDialog ()
	{
		openDialog ("・ダイアログ:カビ");
	}

	/// <summary>
	/// 栽培のチュートリアル（初回）
	/// </summary>
	public void startTutorial ()
	{
		// Queues tutorial step 0, raises both tutorial flags so Update can clear them when it
		// ends, and sets game flag 1 to 1.
		GetComponent<seqToTutorial> ().tutorial_push (0);
		GetComponent<Scene_mode00> ().tutorialFlg = true;
		tutorialFlg = true;
		GameData.getInstance ().setGameFlagAtIndex (1, 1);
	}

	/// <summary>
	/// 育ったなめこをクリック可能に
	/// </summary>
	public void namekoClickOn (int i)
	{
		// i selects the item and also forms its bound object name, so it must be the item's
		// position in namekoItems.
		GameDataNameko nameko = (GameDataNameko)GameData.getInstance ().namekoItems [i];
		nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, nameko.getBindGameObjectName (i));
		nodeObject.self.AddComponent<BoxCollider> ();
	}

	public void moldClickOn (int i)
	{
		nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, moldName (i));
		nodeObject.self.AddComponent<BoxCollider> ();
	}

	public void moldClickOff (int i)
	{
		nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, moldName (i));
		Destroy (nodeObject.self.GetComponent<BoxCollider> ());
	}

	private string moldName (int i)
	{
		// Slot numbers are 1-based in names: i = 2 gives "・カビ_3:本体".
		return "・カビ_" + (i + 1) + ":本体";
	}

	/// <summary>
	/// エサ切れでエサボタンを押せるように戻す（一度だけ）
	/// </summary>
	public void resetFeedButton ()
	{
		nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, "・エサ:有効");
		// The null check means repeated calls add only one collider and restore the button once.
		if (nodeObject.self.GetComponent<BoxCollider> () == null) {

			nodeObject.visible = true;
			nodeObject.self.AddComponent<BoxCollider> ();

			nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, "・エサ:選択");
			nodeObject.visible = false;
		}
	}

	/// <summary>
	/// ダイアログを開く（そのダイアログだけ表示、レイ10でダイアログだけ当たる）
	/// </summary>
	private void openDialog (string name)
	{
		// Only the named dialog becomes visible; the collider is added to that dialog alone.
		foreach (string dialog in dialogTarget) {
			ArrayUtil.getNodeObject (nodeObjectArray, dialog).visible = dialog.Equals (name);
		}
		ArrayUtil.getNodeObject (nodeObjectArray, name).self.AddComponent<BoxCollider> ();

		dialogName = name;
		// A range of 10 limits hits to objects close to the camera while the dialog is shown;
		// closeDialog restores 1000.
		rayRange = 10;
		GetComponent<Scene_mode_base> ().dialogEventFlg = true;

		playDialogMotion ("ダイアログ退場", "ダイアログ登場");
	}

	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	private void closeDialog ()
	{
		// Uses the stored dialogName, so it must run before that name is cleared below.
		Destroy (ArrayUtil.getNodeObject (nodeObjectArray, dialogName).self.GetComponent<BoxCollider> ());

		dialogName = string.Empty;
		rayRange = 1000;
		GetComponent<Scene_mode_base> ().dialogEventFlg = false;

		playDialogMotion ("ダイアログ登場", "ダイアログ退場");
	}

	/// <summary>
	/// ※ダイアログのモーションを止めて、もう一方を頭から動かす
	/// </summary>
	private void playDialogMotion (string stopName, string startName)
	{
		// Stops the timer of the opposite motion, then rewinds the first value of the starting
		// motion to minPositon so it always plays from its start.
		SceneWorkUtil sceneWork = new SceneWorkUtil ();
		ArrayList motionItems = GetComponent<Scene_mode00> ().motionItems;

		sceneWork.removeMotionTimer (sceneWork.searchMotionItems (motionItems, stopName));

		MotionModel model = sceneWork.searchMotionItems (motionItems, startName);
		MotionValue mv = model.m_ValueArray [0];
		mv.framePosition = mv.minPositon;
		sceneWork.setMotionTimer (model);
	}
}
