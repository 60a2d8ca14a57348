using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// Builds the mode-03 scene from an XML layout in Awake, then each frame polls the fade sequences
/// on Scene_mode_base to drive the flags on Scene_mode03_MouseClick.
/// </summary>
public class Scene_mode03 : MonoBehaviour {
	public Hashtable spriteHt;
	#region プロパティ
		public ArrayList nodeObjectArray{get;set;}
		public ArrayList motionItems{get;set;}
		public ArrayList moveMotions{get;set;}

		public GameObject target{get;set;}

		public bool fadeOutFlg{get;set;}
	#endregion プロパティ
	
	string keyOne = string.Empty;
	
	SceneWorkUtil sceneWork;
	GameData gameData;

	/// <summary>
	/// Resets per-scene state; Awake calls it before any use of sceneWork.
	/// </summary>
	void init(){
		sceneWork = new SceneWorkUtil();
		nodeObjectArray = new ArrayList();
		moveMotions = new ArrayList();
		spriteHt = null;
		keyOne = string.Empty;
		fadeOutFlg = false;
		gameData = GameData.getInstance();
	}

	void Awake ()
	{
		RaCameraOrthoUtil.InitParam param = new RaCameraOrthoUtil.InitParam();
		param.appWidth = 320;
		param.appHeight = 480;
		param.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_BOTTOM;
		// Fits the camera to a 320x480 app area, anchored centre-bottom.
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

		//シーンに出すスプライトのリストを読みこむ
		//レイアウト毎にフォルダ分け
		string layout = "mode03/";
		// Only the file name is localized; the "mode03/" folder prefix stays fixed.
		string fileName = LocalizeUtil.localizeApp("layout_mode03");
		
		//xml投げてスプライトのリストを取得
		ReadProcessXml readProcessXml = new ReadProcessXml();
		XmlElement xRoot = readProcessXml.parseXml(layout + fileName);
		
		//レイアウトスプライトの処理
		spriteHt = new Hashtable();
		// Fills spriteHt in place from the parsed root.
		readProcessXml.splitLayoutModel(layout,spriteHt,xRoot);
		
		//モーション（シーン毎にそれぞれ用意しないと、原版と複数利用で動作不可能になる）
		motionItems = readProcessXml.motionItems;
		

		//必要ノードを主キーにしてオブジェクトの取得
		keyOne = "レイアウト";
		// Creates objects for entries under the "レイアウト" key; sceneWork.nodeObjectArray holds the
		// result afterwards.
		sceneWork.createGameObjectAuto(spriteHt,keyOne,true);
		//シーンに生成したオブジェクトの配列格納
		nodeObjectArray = sceneWork.nodeObjectArray;

		//自身を登録
		sceneWork.appliesHierarchy(nodeObjectArray);

		//このシーンで使うbackGroundのTexture(1024)
		BackGroundTexture.createBackGroundTexture();
	}
	
	void OnApplicationQuit () {
		DataSave dataSave = new DataSave();
		dataSave.save();
	}

	/// <summary>
	/// Saves only when the app goes into pause, not when it resumes.
	/// </summary>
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
		// seqFadeIn(false) is polled every frame; while it returns 3, mouseClickOn is set again
		// each frame.
		if(GetComponent<Scene_mode_base>().seqFadeIn(false) == 3){
			GetComponent<Scene_mode03_MouseClick>().mouseClickOn = true;
		}
		// Likewise, nextFlg is set while the fade-out sequence reports 3.
		if(GetComponent<Scene_mode_base>().seqFadeOut(false) == 3){
			GetComponent<Scene_mode03_MouseClick>().nextFlg = true;
		}
	}
}
