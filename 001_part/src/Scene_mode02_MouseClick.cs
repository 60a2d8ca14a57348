/*
 * Adapts the inherited footer handling to the picture-book scene. It names this mode's footer
 * images and reads nodes from Scene_mode02, and it adds no colliders or targets of its own.
 */
using System;
using System.Collections;
using UnityEngine;

public class Scene_mode02_MouseClick : Scene_mode00_MouseClick
{
	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();

		currentModeSelected = "・図鑑:選択";
		currentModeStands = "・図鑑:有効";
	}

	protected override ArrayList sceneNodeObjectArray ()
	{
		return GetComponent<Scene_mode02> ().nodeObjectArray;
	}

	/// <summary>
	/// 図鑑はフッターのみ
	/// </summary>
	protected override void sceneSetCollider ()
	{
	}

	protected override void sceneTargetMatch (string targetName)
	{
	}
}
