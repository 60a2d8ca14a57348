/*
 * Runs a scrollable tutorial overlay as a state machine that Update advances once per frame.
 * tutorial_push starts it from idle with a tab id. After a short wait it builds a back button and
 * a MeshManager with two textured quads, slides them up over 0.25 s, then lets the user drag the
 * text with inertia across linked pages. The back button or Escape plays a sound, flashes the
 * button, slides everything down and destroys it, returning to idle. While MM exists, each Update
 * redraws both quads with the current offset and UV window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class seqToTutorial : MonoBehaviour {
	
	private const int SCENE_MODE00_NUM = 0;
	private const int SCENE_MODE01_NUM = 1;
	private const int SCENE_MODE02_NUM = 2;
	private const int SCENE_MODE03_NUM = 3;
	
	private const int PAGE_GROW_NUM = 0;
	private const int PAGE_SHOP_NUM = 1;
	private const int PAGE_PICT_NUM = 2;
	
	/// <summary>
	/// One tutorial page: the rectangle to show and, for scrolling pages, how far it scrolls and
	/// which pages continue it.
	/// </summary>
	public struct DocData{
		public MeshManager.MeshData page;
		public bool scroll;
		public float area;
		public int prevPage;
		public int nextPage;
		public DocData(
			MeshManager.MeshData page,	//表示する矩形
			bool scroll,				//スクロールするか

			//以降、スクロールのみ有効な設定
			float area,					//スクロールする幅
			int prevPage,				//プレビューのページ(-1で指定なし)
			int nextPage				//ネクストのページ(-1で指定なし)
		){
			this.page		= page;
			this.scroll		= scroll;					//スクロールするか
			this.area		= area;
			
			this.prevPage	= prevPage;
			this.nextPage	= nextPage;
		}
	}
	/// <summary>
	/// Sequence step: 0 idle, 1 wait, 2 build, 3 slide in, 4 interactive, 5 button flash, 6 slide
	/// out, 7 tear down, 8 wait 120 frames then restart at 1.
	/// </summary>
	private int status;
	private int selectedTagId_;
	/// <summary>
	/// Frame counter used by states 1 and 8.
	/// </summary>
	private int w;
	
	private string modeFolder;
	private string modeName;
	private string modeMessage;
	private string modeXml;

	private GameObject ButtonObject;
	private MeshManager MM;
	private EffectUtil effect;
	/// <summary>
	/// Vertical offset shared by both quads and the button, running between -480 and 0.
	/// </summary>
	private float base_y;

	private RaycastHit hit;
	
	/// <summary>
	/// UV window of the tutorial quad, recomputed by rollPositionCalc from page and rollPos.
	/// </summary>
	private float bU;
	private float eU;
	private float bV;
	private float eV;

	private int[] rayRangeBkup = new int[4];
	/// <summary>
	/// Drag tracking: sy holds the pointer y from the previous frame, dy the current one and ty the
	/// change between them.
	/// </summary>
	private float dy;
	private float sy;
	private float ty;
	private bool drugFlag;
	/// <summary>
	/// Scroll offset inside the current page in 1/1024 of the texture height, kept between 0 and
	/// that page's area.
	/// </summary>
	private float rollPos;
	private int page;
	/// <summary>
	/// Scroll change of the last drag frame; after release it keeps being applied and decays, which
	/// gives the inertia.
	/// </summary>
	private float rollmove;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		switch(status){
		case 0:
			break;
		case 1:
			// tutorial_push sets w to 0, so status reaches 2 on the second Update and the build
			// runs on the third.
			if(w == 1){
				status++;
			}
			w++;
			break;
		case 2:
			string localize = LocalizeUtil.localizeSelectString();
			modeFolder = "mode03/";
			modeName = modeFolder + "mode03_" + localize;
			modeMessage = modeFolder + "tutorial_" + localize;
			modeXml = modeFolder + "layout_mode03_" + localize;
			
			float[] position = new float[]{0,-480,-450};
			ButtonObject = CreateGameObject.createObjectAuto ("・戻る/判定", modeName, true, 100, 40, 0, -50, -20, 0.32226562f, 0, 0.09765625f, 0.0390625f, position);
			// The collider is added only when the button is rendered, so the raycast in state 4
			// can hit only a visible button.
			if(ButtonObject.renderer.enabled == true){
				ButtonObject.AddComponent<BoxCollider>();
			}

			MM = new MeshManager(-350);
			List<MeshManager.InitParam> ParamList = new List<MeshManager.InitParam>();
			MeshManager.InitParam param = new MeshManager.InitParam();
			MeshManager.InitParam param2 = new MeshManager.InitParam();
			
			Texture tex = CreateGameObject.GetCacheTexture(modeName);
			param.texture = tex;
			param.name = "base";
			ParamList.Add(param);

			Texture tex2 = CreateGameObject.GetCacheTexture(modeMessage);
			param2.texture = tex2;
			param2.name = "tutorial";
			ParamList.Add(param2);


			Shader shader = (Shader)Resources.Load ("Shader/RaTransVerCol", typeof(Shader));
			MM.initialize(shader,ParamList,-350);
			// MeshID is static, so these handles are shared by all instances: index 0 is the base
			// quad and index 1 the tutorial quad.
			MeshID[0] = MM.add("base");
			MeshID[1] = MM.add("tutorial");
			
			effect = new EffectUtil();
			// This 0.25 s wait drives the slide-in; state 3 treats the value of
			// advanceWaitWithSecond as progress that ends at 1.
			effect.pushWaitWithSecond(0.25f);
			base_y = -480;
			
			// Tab ids 0, 1 and 2 select the grow, shop and picture pages; any other id falls back
			// to the grow page.
			switch (selectedTagId_) {
			case 0:
				//栽培
				page = PAGE_GROW_NUM;
				break;
			case 1:
				//ショップ
				page = PAGE_SHOP_NUM;
				break;
			case 2:
				//図鑑
				page = PAGE_PICT_NUM;
				break;
			default:
				//栽培
				page = PAGE_GROW_NUM;
				break;
			}
			rollPos = 0;
			rollPositionCalc();
			drugFlag = false;
			rollmove = 0;
			status++;
			break;
		case 3:
			if(effect.advanceWaitWithSecond() == 1){
				w = 0;
				status++;
			}
			// Progress 0 puts the quads at -480, 0.5 at -240 and 1 at 0; the button always sits
			// 215 below them.
			float transX = -480 * (1 - effect.advanceWaitWithSecond());
			base_y = transX;
			Vector3 vector = new Vector3(0,transX-215,-450);
			ButtonObject.transform.position = vector;
			break;
		case 4:
			bool btnFlg = false;
			// The same press both tests the back button and starts a drag, resetting the drag
			// tracking.
			if(Input.GetMouseButtonDown(0)){//ボタン判定
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 450)){
					if(hit.collider.gameObject.name.Equals("・戻る/判定")){
						btnFlg = true;
					}
				}
				dy = Input.mousePosition.y;
				sy = Input.mousePosition.y;
				ty = 0;
				drugFlag = true;
			}
			if(Input.GetMouseButtonUp(0)){
				RaLogUtil.debugLog("Update:botton up");
				if(drugFlag){
					drugFlag = false;
				}
			}
			
			if(drugFlag){
				dy = Input.mousePosition.y;
				ty = (sy - dy)*-1;
				sy = dy;
				
				// Maps the full screen height to 536 units: on a 960-pixel screen a 30-pixel drag
				// adds 16.75, and rollPos is then rounded away from zero.
				rollmove = ty * 536 / Screen.height;
				rollPos += rollmove;
				rollPos = (float)System.Math.Round(rollPos, 0 , System.MidpointRounding.AwayFromZero);
				
				// Underflow continues from the bottom of the previous page: rollPos -20 on the
				// shop page becomes 428 on the grow page (area 448); without a previous page it
				// stops at 0.
				if(rollPos < 0){
					if(DocDataList[page].prevPage != -1){
						page = DocDataList[page].prevPage;
						rollPos = DocDataList[page].area + rollPos;
					}else{
						rollPos = 0;
					}
				}
				// Overflow carries the excess into the next page: rollPos 460 on the grow page
				// (area 448) becomes 12 on the shop page; without a next page it stops at the
				// area.
				if(rollPos > DocDataList[page].area){
					if(DocDataList[page].nextPage != -1){
						float w1 = rollPos - DocDataList[page].area;
						page = DocDataList[page].nextPage;
						rollPos = w1;
					}else{
						rollPos = DocDataList[page].area;
					}
				}
				rollPositionCalc();
			}else{
				// After release the last move keeps scrolling under the same page rules and
				// shrinks 5% per frame, for example 10, 9.5, 9.025, until it drops below 1 and
				// stops.
				if(rollmove != 0){
					rollPos += rollmove;
					rollPos = (float)System.Math.Round(rollPos, 0 , System.MidpointRounding.AwayFromZero);
					if(rollPos < 0){
						if(DocDataList[page].prevPage != -1){
							page = DocDataList[page].prevPage;
							rollPos = DocDataList[page].area + rollPos;
						}else{
							rollPos = 0;
						}
					}
					if(rollPos > DocDataList[page].area){
						if(DocDataList[page].nextPage != -1){
							float w1 = rollPos - DocDataList[page].area;
							page = DocDataList[page].nextPage;
							rollPos = w1;
						}else{
							rollPos = DocDataList[page].area;
						}
					}
					rollPositionCalc();
					
					float sign = 1f;
					if(rollmove < 0){
						sign = -1f;
						rollmove *= -1f;
					}
					rollmove *= 0.95f;
					if(rollmove < 1){
						rollmove = 0;
					}
					rollmove *= sign;
				}
			}
			// Holding Escape counts as pressing the back button.
			if(Input.GetKey(KeyCode.Escape)){
				btnFlg = true;
			}
			if(btnFlg == true){
				drugFlag = false;
				SoundUtil.soundPlayOnShotNamekoSE(1);
				status++;
				// Shows the pressed row of the button for the 0.1 s wait; state 5 then swaps back
				// to the normal row.
				CreateGameObject.createTextur(ButtonObject, modeName, true, 100 , 40, 0, -50, -20, 0.32226562f ,0.0390625f , 0.09765625f, 0.0390625f);
				effect.pushWaitWithSecond(0.1f);
			}
			break;
		case 5:
			if(effect.advanceWaitWithSecond() == 1){
				effect.pushWaitWithSecond(0.25f);
				status++;
				CreateGameObject.createTextur(ButtonObject, modeName, true, 100 , 40, 0, -50, -20, 0.32226562f ,0, 0.09765625f, 0.0390625f);
			}
			break;
		case 6:
			float transY = 0;
			if(effect.advanceWaitWithSecond() == 1){
				w = 0;
				status++;
			}
			// Mirrors the slide-in: progress 1 ends at -480.
			transY = -480 * effect.advanceWaitWithSecond();
			base_y = transY;
			Vector3 vector2 = new Vector3(0,transY-215,-450);
			ButtonObject.transform.position = vector2;
			break;
		case 7:
			// Tear-down releases the meshes and the button and returns to idle, so tutorial_push
			// accepts a new start.
			MM.destroy();
			MM = null;
			
			Destroy(ButtonObject.GetComponent<BoxCollider>());
			Destroy(ButtonObject);
			ButtonObject = null;

			effect = null;
			status = 0;
			break;
		case 8:
			//帰ってきたときのリトライ用
			if(w == 120){
				w = 0;
				status = 1;
			}
			w++;
			break;
		}

		// The base quad shows the 320 by 480 block at the top of the atlas (U 0 to 0.3125, V
		// 0.53125 to 1) and the tutorial quad shows the scrolled window; both follow base_y, so
		// they slide together.
		if(MM != null){
			List<MeshManager.UpdateParam> list = new List<MeshManager.UpdateParam>();
			MeshManager.UpdateParam param;

			param = null;
			param = new MeshManager.UpdateParam();
			param.handle = MeshID[0];
			param.beginU = 0f;
			param.endU = 0.3125f;
			param.beginV = 0.53125f;
			param.endV = 1f;
			param.centerX 	= 160;
			param.centerY	= 240;
			param.posX = 0;
			param.posY = base_y;
			param.posZ = -1;
			param.sclX = 1;
			param.sclY = 1;
			param.width = 320;
			param.height = 480;
			param.alpha = 1;
			list.Add(param);

			param = new MeshManager.UpdateParam();
			param.handle = MeshID[1];
			param.beginU = bU;
			param.endU = eU;
			param.beginV = bV;
			param.endV = eV;
			param.centerX 	= 145;
			param.centerY	= 215;
			param.posX = 0;
			param.posY = base_y;
			param.posZ = 0;
			param.sclX = 1;
			param.sclY = 1;
			param.width = 290;
			param.height = 400;
			param.alpha = 1;
			list.Add(param);

			MM.update(list);
		}
	}

	void OnApplicationPause(bool pause){
		if(pause){
			// Ends the drag on pause, so a press held when the app paused does not keep scrolling
			// after resume.
			drugFlag = false;
		}
	}

	private static int[] MeshID = new int[2];
	/// <summary>
	/// Static table indexed by page number; only grow (next 1) and shop (prev 0) link, forming one
	/// continuous scroll of 448 plus 336.
	/// </summary>
	public static DocData[] DocDataList ={
		new DocData(
			//栽培
			new MeshManager.MeshData(1,
			                         0,								//fromU
			                         290f / 1024f,					//toU
			                         128f / 1024f,					//fromV,
			                         1f,							//toV,
			                         145,	//centerX,
			                         896f / 2f,	//centerY,
			                         290,		//ancWidth,
			                         896),		//ancHeight
			true,						//scroll
			448f,						//scrollarea
			-1,							//prevPage
			1							//nextPage
			),
		new DocData(
			//ショップ
			new MeshManager.MeshData(1,
			                         5f / 16f,						//fromU
			                         305f / 512f,					//toU
			                         9f / 32f,						//fromV,
			                         1f,						//toV,
			                         145,	//centerX,
			                         736f / 2f,	//centerY,
			                         290,		//ancWidth,
			                         736),		//ancHeight
			true,						//scroll
			336f,						//scrollarea
			PAGE_GROW_NUM,				//prevPage
			-1							//nextPage
			),
		new DocData(
			//図鑑
			new MeshManager.MeshData(1,
			                         160f / 256f,					//fromU
			                         465f / 512f,					//toU
			                         232f / 512f,					//fromV,
			                         1f,					//toV,
			                         145,	//centerX,
			                         160f,	//centerY,
			                         290,		//ancWidth,
			                         560),		//ancHeight
			true,						//scroll
			160f,						//scrollarea
			-1,							//prevPage
			-1							//nextPage
			),
		new DocData(
			//間消し
			new MeshManager.MeshData(1,
			                         160f / 256f,					//fromU
			                         465f / 512f,					//toU
			                         24f / 512f,					//fromV,
			                         224f / 512f,					//toV,
			                         145,	//centerX,
			                         400f / 2f,	//centerY,
			                         290,		//ancWidth,
			                         400),		//ancHeight
			false,						//scroll
			0f,							//scrollarea
			-1,							//prevPage
			-1							//nextPage
			)
	};
	/// <summary>
	/// rollPos 0 gives V 0.609375 to 1 and rollPos 448 gives V 0.171875 to 0.5625; non-scrolling
	/// pages use their stored rectangle, and U always comes from the page entry.
	/// </summary>
	private void rollPositionCalc(){
		//縦Uの計算式は下から座標(1-(rollPos / 1024))

		//400ってのは用途指定領域の縦(スクロールする長さ)
		if (DocDataList[page].scroll == true) {
			eV = (1024f - rollPos) / 1024f;
			bV = (1024f - (rollPos + 400)) / 1024f;
		}else{
			bV = DocDataList[page].page.beginV;
			eV = DocDataList[page].page.endV;
		}
		bU = DocDataList[page].page.beginU;
		eU = DocDataList[page].page.endU;
	}
	//チュートリアルを起動する番号を記録
	public bool tutorial_push(int n){
		//0　初期設定
		if(status == 0){
			selectedTagId_ = n;
			status++;
			w = 0;
			return true;
		}
		return false;
	}
	//有効無効を吐き出す
	public bool tutorial_active(){
		//0　初期設定
		if(status == 0){
			return false;
		}
		return true;
	}
}
