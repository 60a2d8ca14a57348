/*
 * Static builders for the localized tutorial panels. Each createTutoril method builds a frame quad
 * and a background quad from the mode03 atlas for the current localize string and parents the
 * frame to the background. It then adds explanation images under the background, chosen by the
 * system language; a language other than the four handled gets only the frame and background.
 * createBuackButton and settingRenderTextur attach results to a named render-texture object and a
 * named camera.
 */
using UnityEngine;

public class TutorialTextur {
	public const int MODE00_JA_MINRANGE = -1;
	public const int MODE00_EN_MINRANGE = -10;
	public const int MODE00_FR_MINRANGE = -10;
	public const int MODE00_IT_MINRANGE = -1;
	public const int MODE00_JA_MAXRANGE = 738;
	public const int MODE00_EN_MAXRANGE = 738;
	public const int MODE00_FR_MAXRANGE = 738;
	public const int MODE00_IT_MAXRANGE = 770;
	public const int MODE01_JA_MINRANGE = -30;
	public const int MODE01_EN_MINRANGE = -1;
	public const int MODE01_FR_MINRANGE = -1;
	public const int MODE01_IT_MINRANGE = -1;
	public const int MODE01_JA_MAXRANGE = 80;
	public const int MODE01_EN_MAXRANGE = 85;
	public const int MODE01_FR_MAXRANGE = 80;
	public const int MODE01_IT_MAXRANGE = 80;
	/// <summary>
	/// Cached system language shared by all instances; the constructor fills it only while it is
	/// still null, so later instances keep the first value.
	/// </summary>
	private static string language;
	public TutorialTextur(){
		init();
	}
	static TutorialTextur(){

	}
	
	private void init(){
		if(language == null){
			language = LocalizeUtil.systemLanguage();
		}
	}
	/// <summary>
	/// Reads the system language again on each call and overwrites the cache, so the static
	/// builders work without an instance being created.
	/// </summary>
	private static string _getLanguage(){
		language = LocalizeUtil.systemLanguage();
		if (Debug.isDebugBuild == true) {
			language = LocalizeUtil.systemLanguage();
		}
		return language;
	}
	public static void createTutorilJi(){
		string language = _getLanguage();
		string localize = LocalizeUtil.localizeSelectString();

		// Positions are x, y, z arrays; the explanation images at z -150 lie between the frame at
		// -200 and the background at -100.
		float[] position = new float[]{810,0,-200};
		// The UV size 0.3125 by 0.46875 matches the 320 by 480 quad divided by 1024; the frame
		// uses v 0 and the background v 0.5 of the same texture.
		GameObject obj = CreateGameObject.createObjectAuto("説明／フレーム／じい", "mode03/mode03_" + localize, true, 320, 480, 0, -160, -240, 0, 0, 0.3125f, 0.46875f, position);
		position = new float[]{800,0,-100};
		GameObject obj2 = CreateGameObject.createObjectAuto ("説明／背景／じい", "mode03/mode03_" + localize, true, 320, 480, 0, -160, -240, 0, 0.5f, 0.3125f, 0.46875f, position);
		// Parenting to the background makes the frame and every explanation image move with it.
		obj.transform.parent = obj2.transform;
		// The switch compares exact language strings from LocalizeUtil; an unmatched value falls
		// through and adds no explanation image.
		switch(language){
			case "Japanese":
				position = new float[]{810,-30,-150};
				GameObject obj3 = CreateGameObject.createObjectAuto("じいの説明1","mode03/android_tutorial01_ja",true,302,530, 0,-146,-256, 0,0,0.29492188f,0.5175781f, position);
				obj3.transform.parent = obj2.transform;
				break;
			case "English":
				position = new float[]{805,0,-150};
				GameObject obj4 = CreateGameObject.createObjectAuto("じいの説明1","mode03/android_tutorial01_en",true,302,560, 0,-146,-230, 0.01f,0,0.29492188f,0.546875f, position);
				obj4.transform.parent = obj2.transform;
				break;
			case "French":
				position = new float[]{805,0,-150};
				GameObject obj5= CreateGameObject.createObjectAuto("じいの説明1","mode03/android_tutorial01_fr",true,302,560, 0,-146,-230, 0.01f,0,0.29492188f,0.546875f, position);
				obj5.transform.parent = obj2.transform;
				break;
			case "Italian":
				position = new float[]{820,0,-150};
				GameObject obj6= CreateGameObject.createObjectAuto("じいの説明1","mode03/android_tutorial01_it",true,302,560, 0,-146,-230, 0.01f,8,0.29492188f,0.546875f, position);
				obj6.transform.parent = obj2.transform;
				break;
		}
	}
	public static void createTutorilPlant(){
		string language = _getLanguage();
		string localize = LocalizeUtil.localizeSelectString();

		float[] position = new float[]{600,0,-200};
		GameObject obj = CreateGameObject.createObjectAuto("説明／フレーム／栽培", "mode03/mode03_" + localize, true, 320, 480, 0, -160, -240, 0, 0, 0.3125f, 0.46875f, position);
		position = new float[]{600,0,-100};
		GameObject obj2 = CreateGameObject.createObjectAuto ("説明／背景／栽培", "mode03/mode03_" + localize, true, 320, 480, 0, -160, -240, 0, 0.5f, 0.3125f, 0.46875f, position);
		obj.transform.parent = obj2.transform;
		switch(language){
			case "Japanese":
				position = new float[]{600,0,-150};
				// The plant tutorial is split into three images stacked downward (y 0, -395 and
				// -760 for Japanese), all at x 600.
				GameObject obj3 = CreateGameObject.createObjectAuto("栽培の説明1","mode03/android_tutorial00_ja/android_tutorial00_ja_01",true,290,450, 0,-145,-225, 0,0,0.55640626f,0.87890625f, position);
				position = new float[]{600,-395,-150};
				GameObject obj4 = CreateGameObject.createObjectAuto("栽培の説明2","mode03/android_tutorial00_ja/android_tutorial00_ja_02",true,290,340, 0,-145,-170, 0,0,0.55640626f,0.6640625f, position);
				position = new float[]{600,-760,-150};
				GameObject obj5 = CreateGameObject.createObjectAuto("栽培の説明3","mode03/android_tutorial00_ja/android_tutorial00_ja_03",true,290,394, 0,-145,-197, 0,0, 0.55640626f, 0.76953125f, position);

				// Parenting runs bottom-up: image 3 under 2, 2 under 1, and 1 under the
				// background, so moving the background moves the whole chain.
				obj5.transform.parent = obj4.transform;
				obj4.transform.parent = obj3.transform;
				obj3.transform.parent = obj2.transform;
				break;
			case "English":
				position = new float[]{600,-10,-150};
				GameObject obj6 = CreateGameObject.createObjectAuto("栽培の説明1","mode03/android_tutorial00_en/android_tutorial00_en_01",true,290,480, 0,-145,-240, 0,0, 0.55640626f, 0.9357f, position);
				position = new float[]{600,-405,-150};
				GameObject obj7 = CreateGameObject.createObjectAuto("栽培の説明2","mode03/android_tutorial00_en/android_tutorial00_en_02",true,290,310, 0,-145,-155, 0,0, 0.55640626f, 0.60546875f, position);
				position = new float[]{600,-752,-150};
				GameObject obj8 = CreateGameObject.createObjectAuto("栽培の説明3","mode03/android_tutorial00_en/android_tutorial00_en_03",true,290,394, 0,-145,-197, 0,0, 0.55640626f, 0.76953125f, position);
				obj8.transform.parent = obj7.transform;
				obj7.transform.parent = obj6.transform;
				obj6.transform.parent = obj2.transform;
				break;
			case "French":
				position = new float[]{600,-10,-150};
				GameObject obja = CreateGameObject.createObjectAuto("栽培の説明1","mode03/android_tutorial00_fr/android_tutorial00_fr_01",true,290,480, 0,-145,-240, 0,0, 0.55640626f, 0.9357f, position);
				position = new float[]{600,-395,-150};
				GameObject objb = CreateGameObject.createObjectAuto("栽培の説明2","mode03/android_tutorial00_fr/android_tutorial00_fr_02",true,290,310, 0,-145,-155, 0,0, 0.55640626f, 0.60546875f, position);
				position = new float[]{600,-742,-150};
				GameObject objc = CreateGameObject.createObjectAuto("栽培の説明3","mode03/android_tutorial00_fr/android_tutorial00_fr_03",true,290,394, 0,-145,-197, 0,0, 0.55640626f, 0.76953125f, position);
				objc.transform.parent = objb.transform;
				objb.transform.parent = obja.transform;
				obja.transform.parent = obj2.transform;
				break;
			case "Italian":
				position = new float[]{600,0,-150};
				GameObject objd = CreateGameObject.createObjectAuto("栽培の説明1","mode03/android_tutorial00_it/android_tutorial00_it_01",true,290,450, 0,-145,-225, 0,0,0.55640626f,0.87890625f, position);
				position = new float[]{600,-395,-150};
				GameObject obje = CreateGameObject.createObjectAuto("栽培の説明2","mode03/android_tutorial00_it/android_tutorial00_it_02",true,290,340, 0,-145,-170, 0,0,0.55640626f,0.6640625f, position);
				position = new float[]{600,-760,-150};
				GameObject objf = CreateGameObject.createObjectAuto("栽培の説明3","mode03/android_tutorial00_it/android_tutorial00_it_03",true,290,394, 0,-145,-197, 0,0, 0.55640626f, 0.76953125f, position);
				objf.transform.parent = obje.transform;
				obje.transform.parent = objd.transform;
				objd.transform.parent = obj2.transform;
				break;
		}
	}
	public static void createTutorilDict(){
		string language = _getLanguage();
		string localize = LocalizeUtil.localizeSelectString();

		// Same frame and background, at the same positions, as createTutorilJi, with one
		// explanation image per language.
		float[] position = new float[]{810,0,-200};
		GameObject obj = CreateGameObject.createObjectAuto("説明／フレーム／図鑑", "mode03/mode03_" + localize, true, 320, 480, 0, -160, -240, 0, 0, 0.3125f, 0.46875f, position);
		position = new float[]{800,0,-100};
		GameObject obj2 = CreateGameObject.createObjectAuto ("説明／背景／図鑑", "mode03/mode03_" + localize, true, 320, 480, 0, -160, -240, 0, 0.5f, 0.3125f, 0.46875f, position);
		obj.transform.parent = obj2.transform;
		switch(language){
			case "Japanese":
				position = new float[]{810,0,-150};
				GameObject obj3 = CreateGameObject.createObjectAuto("図鑑の説明1","mode03/android_tutorial02_ja",true,302,435, 0,-146,-215, 0,0,0.5761719f,0.83984375f, position);
				obj3.transform.parent = obj2.transform;
				break;
			case "English":
				position = new float[]{800,0,-150};
				GameObject obj4 = CreateGameObject.createObjectAuto("図鑑の説明1","mode03/android_tutorial02_en",true,302,430, 0,-146,-215, 0,0,0.5761719f,0.83984375f, position);
				obj4.transform.parent = obj2.transform;
				break;
			case "French":
				position = new float[]{800,0,-150};
				GameObject obj5 = CreateGameObject.createObjectAuto("図鑑の説明1","mode03/android_tutorial02_fr",true,302,430, 0,-146,-215, 0,0,0.5761719f,0.83984375f, position);
				obj5.transform.parent = obj2.transform;
				break;
			case "Italian":
				position = new float[]{800,0,-150};
				GameObject obj6 = CreateGameObject.createObjectAuto("図鑑の説明1","mode03/android_tutorial02_it",true,302,430, 0,-146,-215, 0,0,0.5761719f,0.83984375f, position);
				obj6.transform.parent = obj2.transform;
				break;
		}
	}
	/// <summary>
	/// Builds the normal and the selected state of a back button at the same position, one row
	/// apart in the atlas (v 0 and 0.0390625, which is 40/1024), and parents both to the object
	/// named renderTexturName. An active object with that name must exist, since GameObject.Find
	/// returns null otherwise.
	/// </summary>
	public static void createBuackButton(string buttonName, string selectedName, string renderTexturName){
		string localize = LocalizeUtil.localizeSelectString();
		GameObject obj = GameObject.Find(renderTexturName);
		float[] position = new float[]{0,-695,-480};
		GameObject obj2 = CreateGameObject.createObjectAuto (buttonName, "mode03/mode03_" + localize, true, 100 , 40, 0, -50, -20, 0.32226562f, 0, 0.09765625f, 0.0390625f, position);
		GameObject obj3 = CreateGameObject.createObjectAuto (selectedName, "mode03/mode03_" + localize, true, 100 , 40, 0, -50, -20,0.32226562f ,0.0390625f , 0.09765625f, 0.0390625f, position);
		obj2.transform.parent = obj.transform;
		obj3.transform.parent = obj.transform;
	}
	/// <summary>
	/// Finds the named camera, forces a square aspect and the given orthographic size, then shows
	/// the texture that camera renders into on a new 320 by 480 quad at the given position and
	/// returns that quad.
	/// </summary>
	public static GameObject settingRenderTextur(string cameraName, float cameraSize, float posX, float posY, float posZ, string textureName){
		GameObject obj = GameObject.Find(cameraName);
		Camera camera = obj.camera;
		camera.aspect = 1.0f;
		camera.orthographicSize = cameraSize;
		RenderTexture texture = camera.targetTexture;
		float[] position = new float[]{posX,posY,posZ};
		GameObject obj2 = CreateGameObject.createRenderCameraTrxtureObject(textureName, texture, true, 320, 480, 0, -160, -240, 0, 0, 0.625f, 0.9375f, position);
		return obj2;
	}
}
