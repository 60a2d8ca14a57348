using System;
using System.Collections;
using UnityEngine;

public class Scene_title_MouseClick : MonoBehaviour
{
	private RaycastHit hit;

	public bool MouseClickOn{ get; set;}

	public bool NextFlg{ get; set;}

	// コライダー追加済み
	private bool endOn;

	// コンプリート演出中はスタートを受け付けない
	private bool modeNextFlg;

	// Update is called once per frame
	void Update ()
	{

		// Colliders are added once, after the fade-in.
		if (MouseClickOn && !endOn) {
			setCollider ();
			endOn = true;
		}

		//マウスをクリックしたら
		if (Input.GetMouseButtonDown (0)) {
			//クリックした位置に対してRayを飛ばす
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			if (Physics.Raycast (ray, out hit, 1000)) {
				targetMatch (hit.collider.gameObject.name);
			}
		}

		if (NextFlg) {
			Application.LoadLevel ("Scene_mode00");
		}
	}

	/// <summary>
	/// コライダー追加
	/// </summary>
	private void setCollider(){

		GameObject.Find ("・背景").AddComponent<BoxCollider> ();

		// The button is shown only once the picture book is complete.
		GameObject button = GameObject.Find ("・Complete:有効");
		if (button.renderer.enabled) {
			button.AddComponent<BoxCollider> ();
		}
	}

	/// <summary>
	/// 当たり判定
	/// </summary>
	/// <param name="targetName">Target name.</param>
	private void targetMatch(string targetName){

		switch (targetName) {

		case "・背景":

			onStartClick ();

			break;

		case "・Complete:有効":

			onCompleteClick ();

			break;

		case "・コンプ":
		case "・フルコンプ":

			// The banner waits for this tap; Scene_title then moves to its next step.
			Destroy (GameObject.Find (targetName).GetComponent<BoxCollider> ());
			GetComponent<Scene_title> ().compModeNext ();

			break;

		}
	}

	/// <summary>
	/// スタート
	/// </summary>
	private void onStartClick(){

		if (modeNextFlg) {
			return;
		}

		// Colliders are removed first so that taps made while the screen fades out do nothing.
		Destroy (GameObject.Find ("・背景").GetComponent<BoxCollider> ());
		Destroy (GameObject.Find ("・Complete:有効").GetComponent<BoxCollider> ());

		SoundUtil.soundPlayOnShotNamekoSE (1);

		GetComponent<Scene_mode_base> ().seqFadeOut (true);
	}

	/// <summary>
	/// コンプリート
	/// </summary>
	private void onCompleteClick(){

		GameObject.Find ("・Complete:選択").renderer.enabled = true;

		GameObject button = GameObject.Find ("・Complete:有効");
		button.renderer.enabled = false;
		Destroy (button.GetComponent<BoxCollider> ());

		// The start tap waits until the sequence ends (modeNextFlgON).
		modeNextFlg = true;

		Scene_title title = GetComponent<Scene_title> ();
		title.compModeReset ();
		title.compEventFlg = true;
	}

	/// <summary>
	/// コンプリート文字のコライダー追加
	/// </summary>
	public void setColliderCompTex(){

		GameObject.Find ("・コンプ").AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// フルコンプリート文字のコライダー追加
	/// </summary>
	public void setColliderfullComp(){

		GameObject.Find ("・フルコンプ").AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// コンプリートボタンのコライダー追加
	/// </summary>
	public void setColliderCompButton(){

		GameObject.Find ("・Complete:有効").AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// スタート受付再開
	/// </summary>
	public void modeNextFlgON(){

		modeNextFlg = false;
	}
}
