/*
 * Builds the backdrop quad by passing this fixed name and z 10 to createFullViewObject.
 */
using UnityEngine;

/// <summary>
/// 画面全体を覆う黒い板を一番奥 (z +10) に置く。
/// </summary>
public class BackGroundTexture {

	public const string OBJECT_NAME = "※黒背景";

	public static GameObject createBackGroundTexture(){
		return CreateGameObject.createFullViewObject(OBJECT_NAME, 10f);
	}
}
