/*
 * Sets up the picture-book scene. It fits the camera to a 320 by 480 area aligned to the bottom,
 * prepares sound and motion timing, starts the fade-in and builds the layout's "レイアウト" group. It
 * then adds one thumbnail for each born nameko kind. Update advances the fade sequences and, when
 * one ends, signals Scene_mode02_MouseClick through its flags. The game is saved on quit and when
 * the app pauses.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class Scene_mode02 : MonoBehaviour {
	public Hashtable spriteHt;
	#region プロパティ
		public ArrayList nodeObjectArray{get;set;}
	#endregion プロパティ
	
	string keyOne = string.Empty;
	
	SceneWorkUtil sceneWork;
	GameData gameData;

	/// <summary>
	/// Resets every field, so Awake starts from an empty state.
	/// </summary>
	void init(){
		sceneWork = new SceneWorkUtil();
		nodeObjectArray = new ArrayList();
		spriteHt = null;
		keyOne = string.Empty;
		gameData = GameData.getInstance();
	}

	void Awake ()
	{
		RaCameraOrthoUtil.InitParam param = new RaCameraOrthoUtil.InitParam();
		param.appWidth = 320;
		param.appHeight = 480;
		param.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_BOTTOM;
		RaCameraOrthoUtil.fit(camera,param);
		
		init();
		//namko音
		SoundUtil.addComponentAudioSourceNamekoSE();
		//モーションタイマーの用意
		MotionTimer motionTimer = GetComponent<MotionTimer>();
		motionTimer.init();
		//配色用の黒画像の用意
		sceneWork.createBlackMatSprite();
		//フェードイン
		GetComponent<Scene_mode_base>().seqFadeIn(true);

		//シーンに出すスプライトのリスト（起動時にキャッシュ済み、無ければ読みこむ）
		string layout = "mode02/";
		string fileName = LocalizeUtil.localizeApp("layout_mode02");
		// The cached text is only a presence test: on a hit, the sprite table is taken from
		// cacheHashtable under the same key.
		TextAsset text = gameData.cacheXML.get(layout + fileName);
		if(null == text){
			ReadProcessXml readProcessXml = new ReadProcessXml();
			XmlElement xRoot = readProcessXml.parseXml(layout + fileName);
			spriteHt = new Hashtable();
			readProcessXml.readSpriteModel(layout,spriteHt,xRoot);
		}else{
			spriteHt = gameData.cacheHashtable.get(layout + fileName);
		}

		//必要ノードを主キーにしてオブジェクトの取得
		keyOne = "レイアウト";
		sceneWork.createGameObjectAuto(spriteHt,keyOne,true);
		//シーンに生成したオブジェクトの配列格納
		nodeObjectArray = sceneWork.nodeObjectArray;

		//自身を登録
		sceneWork.appliesHierarchy(nodeObjectArray);

		//図鑑：生まれた種類だけ funghi の画像を 6 列に並べる
		for(int kind = 1; kind <= GameData.NAMEKO_KINDS; kind++){
			// A born flag of 0 skips that kind and leaves its cell empty.
			if(gameData.bornFlagAtIndex(kind) == 0){
				continue;
			}
			// GameDataNameko.imageNum と同じ：種類 1 は画像 0、ほかは種類 + 2
			int cgnum = (kind == 1) ? 0 : kind + 2;
			NamekoMeshManager.MeshData data = GameDataNameko.FUNGHI_IMG_DATA[cgnum].type_free;
			// Cells are 50 apart across and 45 down, six per row, starting at (−125, 215). Kind 8
			// is index 7, so column 1 and row 1, at (−75, 170).
			float[] position = new float[]{ -125 + ((kind - 1) % 6) * 50, 215 - ((kind - 1) / 6) * 45, -10 };
			// Each 44-square thumbnail is centred on its cell by the −22 offsets. These objects
			// are not added to nodeObjectArray.
			CreateGameObject.createObjectAuto("・図鑑_" + kind.ToString("00"), "nameko/funghi", true, 44, 44, 0, -22, -22, data.beginU, data.beginV, data.endU - data.beginU, data.endV - data.beginV, position);
		}

		//このシーンで使うbackGroundのTexture(1024)
		BackGroundTexture.createBackGroundTexture();
	}
	
	void OnApplicationQuit () {
		DataSave dataSave = new DataSave();
		dataSave.save();
	}

	void OnApplicationPause (bool pause) {
		if(pause){
		DataSave dataSave = new DataSave();
		dataSave.save();
		}
	}
	

	// Update is called once per frame
	void Update ()
	{
		gameData.secUpDate();
		// Polled every frame; it returns 3 only on the frame the fade ends.
		if(GetComponent<Scene_mode_base>().seqFadeIn(false) == 3){
			GetComponent<Scene_mode02_MouseClick>().mouseClickOn = true;
		}
		// The fade-out is started elsewhere with seqFadeOut(true); its end sets nextFlg.
		if(GetComponent<Scene_mode_base>().seqFadeOut(false) == 3){
			GetComponent<Scene_mode02_MouseClick>().nextFlg = true;
		}
	}
}
