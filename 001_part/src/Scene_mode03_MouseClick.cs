/*
 * Handles explanation-scene taps beyond the inherited footer. Three topic buttons get colliders,
 * and a tap pushes the tutorial numbered by the button's position in topicTarget.
 */
using System;
using System.Collections;
using UnityEngine;

public class Scene_mode03_MouseClick : Scene_mode00_MouseClick
{
	private string[] topicTarget = new string[]{ "・栽培説明:有効", "・お店説明:有効", "・図鑑説明:有効" };

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();

		currentModeSelected = "・解説:選択";
		currentModeStands = "・解説:有効";
	}

	protected override ArrayList sceneNodeObjectArray ()
	{
		return GetComponent<Scene_mode03> ().nodeObjectArray;
	}

	/// <summary>
	/// 説明ボタンのコライダー追加
	/// </summary>
	protected override void sceneSetCollider ()
	{
		foreach (string targetName in topicTarget) {

			// nodeObject is inherited and ends up holding the last button.
			nodeObject = ArrayUtil.getNodeObject (nodeObjectArray, targetName);
			nodeObject.self.AddComponent<BoxCollider> ();
		}
	}

	/// <summary>
	/// 説明ボタンの当たり判定（0 栽培、1 お店、2 図鑑）
	/// </summary>
	protected override void sceneTargetMatch (string targetName)
	{
		for (int i = 0; i < topicTarget.Length; i++) {

			// The names in topicTarget are distinct, so a tap pushes at most one tutorial.
			if (targetName.Equals (topicTarget [i])) {

				GetComponent<seqToTutorial> ().tutorial_push (i);
			}
		}
	}
}
