/*
 * Sets an orthographic camera so that an app area centred on the origin fits the screen. Both
 * public entry points use the same fitting.
 */
using UnityEngine;

/// <summary>
/// アプリの設計領域 (appWidth x appHeight, 原点中心) を画面に収める正射影カメラ設定。
/// 画面が縦長なら見える高さが伸び、横長なら幅が伸びる。
/// </summary>
public class RaCameraOrthoUtil {

	public enum ALIGN_ENUM {
		A_CENTER_MIDDLE,
		A_CENTER_BOTTOM
	}

	public class InitParam {
		public int appWidth;
		public int appHeight;
		public ALIGN_ENUM posAlign;
	}

	private const float CAMERA_Z = -500f;

	public static void fit(Camera camera, InitParam param){
		fitArea(camera, param);
	}

	/// <summary>
	/// ロゴ用。領域の大きさが違うだけで同じ合わせ方。
	/// </summary>
	public static void fitLogo(Camera camera, InitParam param){
		fitArea(camera, param);
	}

	private static void fitArea(Camera camera, InitParam param){
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float appAspect = (float)param.appWidth / (float)param.appHeight;
		float size;

		// Example: a 320x480 area on a 720x1280 screen gives screenAspect 0.5625, which is below
		// 0.667, so size = 320 / 0.5625 * 0.5 ≈ 284.4 instead of the half-height 240.
		if(screenAspect < appAspect){
			// 縦長：幅を合わせる
			size = (param.appWidth / screenAspect) * 0.5f;
		}else{
			// 横長：高さを合わせる
			size = param.appHeight * 0.5f;
		}

		camera.orthographic = true;
		camera.orthographicSize = size;

		float y = 0f;
		if(param.posAlign == ALIGN_ENUM.A_CENTER_BOTTOM){
			// 領域の下端を画面の下端に揃える
			y = size - param.appHeight * 0.5f;
		}
		// With those numbers y ≈ 44.4, so the visible bottom is 44.4 − 284.4 = −240, the area's
		// lower edge.
		camera.transform.position = new Vector3(0f, y, CAMERA_Z);
	}
}
