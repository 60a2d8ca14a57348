/*
 * Drives the title screen. On wake it fits the camera to a 320×480 layout, builds the scene's
 * objects and motions from a localized layout XML, and starts the blinking touch prompt. Each
 * frame it handles the back key, enables clicking once the fade-in sequence reports 3, and sets
 * NextFlg once the fade-out does. When compEventFlg is set, a step machine driven by compMode
 * plays the complete banner, and when that applies the full-complete banner, then restores the
 * touch prompt. Steps 3 and 6 stand still until compModeNext advances them, and the results are
 * handed to Scene_title_MouseClick on the same object as flags and collider changes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class Scene_title : MonoBehaviour {
	
	//スプライト郡
	public Hashtable spriteHt;
	private SceneWorkUtil sceneWork;
	private GameObject blackSprite;
	private GameData gameData;
	
	/// <summary>
	/// Step index of the completion sequence in Update: 0 starts it, each finished step adds one,
	/// and -1 marks it done until compModeReset sets it back to 0.
	/// </summary>
	private int compMode;
	/// <summary>
	/// Starts true so an Escape already held when the scene opens cannot quit; it clears on the
	/// first frame without Escape.
	/// </summary>
	private bool backKeyRepeat;
	
	private MotionModel mm;
	private MotionValue mv;
	
	private DataSave dataSave;
	
	public ArrayList nodeObjectArray{get; set;}
	public ArrayList motionItems {get;set;}
	public ArrayList moveMotions {get;set;}
	private string keyOne = string.Empty;
	public bool fadeOutFlg {get;set;}
	public bool compEventFlg {get;set;}
	public bool fullCompEventFlg {get;set;}

	private EffectUtil effect; 
	public GameObject textOb;
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	private void init(){

		sceneWork 			= new SceneWorkUtil();
		nodeObjectArray 	= new ArrayList();
		effect				= new EffectUtil();
		moveMotions 		= new ArrayList();
		moveMotions			= new ArrayList();
		spriteHt			= null;

		blackSprite 		= null;
		keyOne 				= string.Empty;
		fadeOutFlg			= false;
		compEventFlg		= false;
		fullCompEventFlg	= false;
		
		compMode			= 0;
		backKeyRepeat		= true;

	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
		
		// 表示領域計算
		RaCameraOrthoUtil.InitParam param = new RaCameraOrthoUtil.InitParam();
		// The orthographic camera is fitted so a 320×480 design area is anchored at the bottom
		// center.
		param.appWidth	= 320;
		param.appHeight	= 480;
		param.posAlign	= RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_BOTTOM;
		RaCameraOrthoUtil.fit(camera, param);
		
		init();
		
		//ローカル情報取得
		gameData = GameData.getInstance();
		
		// カメラ
		GameObject mainCam = GameObject.Find("Main Camera");
		
		// 効果音追加
		SoundUtil.addComponentAudioSourceNamekoSE();
		
		MotionTimer modeTitleMotionTimer = this.GetComponent<MotionTimer>();
		modeTitleMotionTimer.init();
		
		//フェードアウト（引数フェードイン指定）
		this.GetComponent<Scene_mode_base>().seqFadeIn(true);
		
		// ローカライズ対応
		string locDir		= LocalizeUtil.localizeSelectString();
		string dir			= "title/";
		// Only the layout file takes the localized suffix; the image folder passed to
		// splitLayoutModel stays "title/".
		string layoutxml	= "title/layout_title_" + locDir;
		
		//XML解析 + レイアウト解析
		ReadProcessXml readXml 			= new ReadProcessXml();
		XmlElement xmldat 				= readXml.parseXml( layoutxml );
		Hashtable tmdObjAll 			= new Hashtable();
		// Fills tmdObjAll and collects the motions read next into motionItems; objects and motion
		// controls below are built from both.
		readXml.splitLayoutModel( dir, tmdObjAll, xmldat );
		motionItems 					= readXml.motionItems;
		keyOne 							= "レイアウト";
		
		//ゲームオブジェクト生成
		sceneWork.createGameObjectAuto( tmdObjAll, keyOne, true );
		nodeObjectArray 				= sceneWork.nodeObjectArray;
		sceneWork.appliesHierarchy( nodeObjectArray );
		
		//背景生成
		BackGroundTexture.createBackGroundTexture();
		
		//シェーダー変更
		CreateGameObject.changeShader(Shader.Find("Unlit/Texture"),
			new string[]{
				"・背景"
			});
		CreateGameObject.changeShader(Shader.Find("UnlitTransparent/RGBA"),
			new string[]{
				"・コンプ",
				"・フルコンプ"
			});
		
		NodeObject no 	= sceneWork.seatchNodeObject(nodeObjectArray, "・タッチ");
		// Overrides the layout position of the touch prompt with x 0, y -108, z -3 and pushes it
		// to its GameObject.
		no.translation	= new float[] {0f,-108f,-3f};
		no.setTranslationGameObject();
		
		//モーションコントロール生成
		foreach(MotionModel model in motionItems)
		{
			MotionJoint mj = model.m_JointArray[0];
			sceneWork.createMotionControlWithSetMotion( model, nodeObjectArray );
		}
				
		// Alpha 0 keeps both banners invisible until the completion steps show them.
		Color c1 			= new Color(1.0f, 1.0f, 1.0f, 0.0f);
		GameObject.Find("・コンプ").renderer.material.color = c1;
		GameObject.Find("・フルコンプ").renderer.material.color = c1;
		
		// The touch blink runs from the start; the completion steps stop it and later restart it.
		mm	= sceneWork.searchMotionItems( motionItems, "タッチ点滅" );
		sceneWork.setMotionTimer( mm );
		
		//クエスト問題クリア有無
		if(2 <= gameData.gemeFlagAtIndex(4)){
			GameObject.Find("・Complete:有効").renderer.enabled = true;
		}
		
		AdMobActivity.stopAds();

		// MoreGames and Review renderers are visible only in debug builds.
		if(Debug.isDebugBuild){
			
			GameObject.Find("・MoreGames:有効").renderer.enabled = true;
			GameObject.Find("・Review:有効").renderer.enabled = true;

		}else{
			
			GameObject.Find("・MoreGames:有効").renderer.enabled = false;
			GameObject.Find("・Review:有効").renderer.enabled = false;

		}

	}

	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	private void OnApplicationQuit(){
		
	}
	
	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	private void OnApplicationPause(){
		
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update (){
		
		//戻るボタン
		if(Input.GetKey(KeyCode.Escape)){
			// Saves the game data and quits only once backKeyRepeat has cleared, so the key must
			// be released once after the scene opens.
			if(!backKeyRepeat){
				DataSave u_dataSave = new DataSave();
				u_dataSave.readGameData();
				u_dataSave.save();
				u_dataSave = null;

				Application.Quit();
				return;
			}
		} else {
			backKeyRepeat = false;
		}
		
		//フェードインが終了したらメニュー選択可能
		if(this.GetComponent<Scene_mode_base>().seqFadeIn(false) == 3){
			this.GetComponent<Scene_title_MouseClick>().MouseClickOn = true;
		}
		
		//フェードアウトモードが終了したらタイトルモードへ
		if(this.GetComponent<Scene_mode_base>().seqFadeOut(false) == 3){
			this.GetComponent<Scene_title_MouseClick>().NextFlg	= true;
			effect				= null;
		}
		
		if(compEventFlg == true){
			MotionModel mm 	= null;
			MotionValue mv 	= null;
			
			switch(compMode){
				
				//1：　COMPLETE表示
				case 0:
					//モーションタイマー取得（COMPLETE表示）
					mm 				= sceneWork.searchMotionItems( motionItems, "コンプリート表示" );
					// Step 0 restarts the complete motion from frame 0 and shows the banner.
					mv 				= mm.m_ValueArray[0];
					mv.framePosition= 0f;
					
					//モーションコントロールに登録
					sceneWork.setMotionTimer( mm );
					GameObject.Find("・コンプ").renderer.enabled = true;
					compMode++;
					break;
				
				//2：　TOUCH消去
				case 1:
					// Step 1 stops the touch blink and leaves the prompt fully opaque at frame 35,
					// so it stays visible while the banner plays.
					mm 				= sceneWork.searchMotionItems( motionItems, "タッチ点滅" );
					mv 				= mm.m_ValueArray[0];
					sceneWork.removeMotionTimer( mm );
					
					mv.framePosition= 35f;
					Color c1 		= new Color(1.0f, 1.0f, 1.0f, 1.0f);
					GameObject.Find("・タッチ").renderer.material.color = c1;
					compMode++;
					break;

				//4：　入力監視（COMPLETE表示）
				case 2:
					// Step 2 waits until the complete motion reaches maxPositon, then swaps
					// colliders for the banner and stops the motion.
					mm 				= sceneWork.searchMotionItems( motionItems, "コンプリート表示" );
					mv 				= mm.m_ValueArray[0];
					if(mv.framePosition >= mv.maxPositon){
						this.GetComponent<Scene_title_MouseClick>().setColliderCompTex();
						sceneWork.removeMotionTimer( mm );
						compMode++;
					}
					break;
				
				//5：　完了まで待機
				case 3:
					// Step 3 holds until compModeNext moves on to step 4.
					break;
				
				//6：　コンプリート消去
				case 4:
					// Step 4 plays the removal motion from frame 0 and, when the game is fully
					// complete, shows the full-complete banner at full alpha.
					mm 				= sceneWork.searchMotionItems( motionItems, "コンプリート消去" );
					mv 				= mm.m_ValueArray[0];
					mv.framePosition= 0f;
					sceneWork.setMotionTimer( mm );
					
					//完全クリア有効時
					if(gameData.isFillComplete()){
						GameObject.Find("・フルコンプ").renderer.enabled = true;
						Color c3 	= new Color(1.0f, 1.0f, 1.0f, 1.0f);
						GameObject.Find("・フルコンプ").renderer.material.color = c3;
					}
					compMode++;
					break;
				
				//7：　入力監視（COMPLETE表示）
				case 5:
					// Step 5, once removal ends, either hands over to the full-complete steps or
					// restarts the touch blink at frame 35, re-enables the Complete button and
					// ends the sequence with compMode -1.
					mm 				= sceneWork.searchMotionItems( motionItems, "コンプリート消去" );
					mv 				= mm.m_ValueArray[0];
					if(mv.framePosition >= mv.maxPositon){
						sceneWork.removeMotionTimer( mm );
						GameObject.Find("・コンプ").renderer.enabled = false;
						//完全クリア有効時
						if(gameData.isFillComplete()){
							this.GetComponent<Scene_title_MouseClick>().setColliderfullComp();
							compMode++;
							fullCompEventFlg	= true;
						}else{
							mm 				= sceneWork.searchMotionItems( motionItems, "タッチ点滅" );
							mv 				= mm.m_ValueArray[0];
							mv.framePosition= 35f;
							sceneWork.setMotionTimer( mm );
							GameObject.Find("・Complete:有効").renderer.enabled = true;
							GameObject.Find("・Complete:選択").renderer.enabled = false;
							this.GetComponent<Scene_title_MouseClick>().setColliderCompButton();
							this.GetComponent<Scene_title_MouseClick>().modeNextFlgON();
							compEventFlg	= false;
							compMode		= -1;
						}
					}
					break;
				
				//8：　完了まで待機
				case 6:
					// Step 6 holds until compModeNext moves on to step 7.
					break;
				
				//10：　フルコンプリート消去
				case 7:
					// Step 7 plays the full-complete removal motion from frame 0.
					mm 				= sceneWork.searchMotionItems( motionItems, "フルコンプ消去" );
					mv 				= mm.m_ValueArray[0];
					mv.framePosition= 0f;
					sceneWork.setMotionTimer( mm );
					compMode++;
					break;
				
				//11：　入力監視（フルコンプ非表示）
				case 8:
					// Step 8, once that motion ends, hides the banner and restores the touch blink
					// and Complete button, the same way step 5 does.
					mm 				= sceneWork.searchMotionItems( motionItems, "フルコンプ消去" );
					mv 				= mm.m_ValueArray[0];
					if(mv.framePosition >= mv.maxPositon){
						sceneWork.removeMotionTimer( mm );
						GameObject.Find("・フルコンプ").renderer.enabled = false;
						mm 				= sceneWork.searchMotionItems( motionItems, "タッチ点滅" );
						mv 				= mm.m_ValueArray[0];
						mv.framePosition= 35f;
						sceneWork.setMotionTimer( mm );
						GameObject.Find("・Complete:有効").renderer.enabled = true;
						GameObject.Find("・Complete:選択").renderer.enabled = false;
						this.GetComponent<Scene_title_MouseClick>().setColliderCompButton();
						this.GetComponent<Scene_title_MouseClick>().modeNextFlgON();
						compEventFlg	= false;
						compMode		= -1;
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Advances the sequence by one step; this is how the waiting steps 3 and 6 are left.
	/// </summary>
	public void compModeNext(){
		compMode++;
	}
	
	/// <summary>
	/// Sets the sequence back to step 0; while compEventFlg stays true, the next Update starts it
	/// again.
	/// </summary>
	public void compModeReset(){
		compMode = 0;
	}
}
