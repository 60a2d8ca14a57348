/*
 * Runs the main growing scene for the nameko items stored in GameData. Awake fits the camera and
 * sets up the number and mesh managers. It then loads layout sprites and motions, either from the
 * GameData cache or by parsing the XML, and builds the node objects. It restores each stored item
 * and settles any harvest that was still in progress. Start re-arms the items Awake flagged with
 * restart, and each Update handles fades and queued dialogs and then calls frameUpDate.
 * frameUpDate advances game time, steps each item's mode, rebuilds the static draw-entry table
 * that namekoDraw sends to NamekoMeshManager, and refreshes the molds, wood texture, gauge, icons
 * and money digits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using System.Text;
using System.Xml;


//============================================================
//  MourkModeSceneMain
//============================================================  
public class Scene_mode00 : MonoBehaviour
{
  /// <summary>
  /// Filled in Awake from sceneWork.nodeObjectArray after createGameObjectAuto, then shared with
  /// every nameko item and searched by name for the mold, wood, drink and life-support nodes.
  /// </summary>
  public ArrayList nodeObjectArray { get; set; }
  /// <summary>
  /// Motion models from the layout; in the cached branch of Awake entries 3 and 2 are read for
  /// logging, so that list needs at least four entries.
  /// </summary>
  public ArrayList motionItems { get; set; }
  public ArrayList moveMotions { get; set; }
  /// <summary>
  /// Sprite table for the layout: a fresh Hashtable filled by the parser, or replaced by the cached
  /// table when cached XML exists.
  /// </summary>
  public Hashtable spriteHt;
  public GameObject Sphere;
  private string keyOne = string.Empty;

  public GameData gameData { get; set; }
  /// <summary>
  /// When true, frameUpDate skips time advance and per-item state steps, and Update never opens the
  /// mold dialog; drawing still runs.
  /// </summary>
  public bool stopFlg { get; set; }
  public bool startTutorialFlg { get; set; } // このゲームで初めて（DictMakeが起こった後、画面表示完了後にチュートリアルを挿入するためのフラグ）
  public bool tutorialInFlg { get; set; }
  public bool tutorialOutFlg { get; set; }
  /// <summary>
  /// While true, Update does not open the mold dialog.
  /// </summary>
  public bool tutorialFlg { get; set; }
  public bool newDictFlg { get; set; }    // 新しく辞書に追加する物がある
  public bool newDictEndFlg { get; set; } // 追加した図鑑を表示し終えているかどうかのフラグ
  public bool renderOnFlg { get; set; }   // Applicaiton.Pausで止めたゲームの再開

  /// <summary>
  /// Parser used only inside Awake and set back to null once sprites and motions are read.
  /// </summary>
  private ReadProcessXml mpx = null;
  private SceneWorkUtil sceneWork;

  private GameObject tutorialTexture;

  /// <summary>
  /// Called from Awake after the managers are set up and before GameData is read. newDictEndFlg
  /// starts true so the tutorial is not held back unless Awake finds a pending dictionary entry.
  /// </summary>
  private void init()
  {
    sceneWork = new SceneWorkUtil();

    nodeObjectArray = new ArrayList();
    moveMotions = new ArrayList();

    spriteHt = null;

    keyOne = string.Empty;
    stopFlg = false;
    tutorialInFlg = false;
    tutorialOutFlg = false;
    startTutorialFlg = false;
    tutorialFlg = false;
    newDictFlg = false;
    newDictEndFlg = true;
    renderOnFlg = false;
    nowfeedType = 0;
    mpx = null;
  }

  //---------------
  // 初期化
  //---------------
  private List<MotionModel> moldMotionModel;

  private int nowfeedType;
  /// <summary>
  /// Scratch reference reused by the loops in Awake, Start, frameUpDate and namekoDraw; it holds
  /// whichever item was visited last.
  /// </summary>
  private GameDataNameko namekoObject;

  void Awake()
  {
    RaCameraOrthoUtil.InitParam param = new RaCameraOrthoUtil.InitParam();
    // The layout is laid out for a 320 by 480 screen, anchored at the center bottom.
    param.appWidth = 320;
    param.appHeight = 480;
    param.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_BOTTOM;
    RaCameraOrthoUtil.fit(gameObject.camera, param);

    SoundUtil.addComponentAudioSourceNamekoSE();
    
    List<PMNumberManager.InitParam> pmInitParamList = new List<PMNumberManager.InitParam>();
    PMNumberManager.InitParam pmInitParam = new PMNumberManager.InitParam();
    pmInitParam.name = "common_number";
    
    pmInitParam.shader = (Shader)Resources.Load("Shader/RaTransVerCol", typeof(Shader));
    TextAsset asset = (TextAsset)Resources.Load("common_number", typeof(TextAsset));
    pmInitParam.animData = new RaAnimData();
    pmInitParam.animData.initializeFromJson(asset.text);
    Texture texture = (Texture)Resources.Load("common/common_ja", typeof(Texture));
    pmInitParam.texture = texture;
    pmInitParamList.Add(pmInitParam);

    PMNumberManager.initialize(-50.0f, pmInitParamList);
    List<NamekoMeshManager.InitParam> initParam = new List<NamekoMeshManager.InitParam>();
    NamekoMeshManager.InitParam mat = new NamekoMeshManager.InitParam();
    Texture envTex = (Texture)Resources.Load("nameko/funghi", typeof(Texture));
    mat.texture = envTex;
    mat.name = "nameko";
    initParam.Add(mat);

    Shader sh = (Shader)Resources.Load("Shader/RaTransVerCol", typeof(Shader));
    NamekoMeshManager.initialize(sh, initParam, -50.0f);

    // Flags and collections are reset here, before GameData is read, so later steps in Awake can
    // override them.
    init();
    //-----------------------
    // 初速化パラメタ準備    
    //-----------------------
    gameData = GameData.getInstance();
    nowfeedType = gameData.feedType;

    MotionTimer mt = GetComponent<MotionTimer>();
    mt.init();

    sceneWork.createBlackMatSprite();
    
    // Starts the fade-in; Update then polls seqFadeIn(false) until it returns 3 to enable clicks.
    GetComponent<Scene_mode_base>().seqFadeIn(true);

    string filename1 = "mode00/";
    string filename2 = LocalizeUtil.localizeApp("layout_mode00");
    // Cache key is "mode00/" plus the localized layout name; the same key is used for the cached
    // sprite table below.
    TextAsset xmlFile = gameData.cacheXML.get(filename1 + filename2);

    mpx = new ReadProcessXml();
    spriteHt = new Hashtable();

    XmlElement rootElement;
    MotionModel motionModel;

    // Without cached XML the file is parsed and sprites and motions are read from the element
    // tree. Otherwise the cached sprite table is reused and only the motions are read from the
    // text asset.
    if (null == xmlFile)
    {
      rootElement = mpx.parseXml(filename1 + filename2);
      mpx.readSpriteModel(filename1, spriteHt, rootElement);
      mpx.readMotionModel(rootElement);
      motionItems = mpx.motionItems;
    }
    else
    {
      spriteHt = gameData.cacheHashtable.get(filename1 + filename2);
      motionItems = mpx.readMotionModelTextAsset(xmlFile);
      RaLogUtil.debugLog(" spriteHt :   " + spriteHt.Count);
      RaLogUtil.debugLog(" motionItem :   " + motionItems.Count);
      motionModel = (MotionModel)motionItems[3];
      RaLogUtil.debugLog(" motionModel.modelName :   " + motionModel.modelName);
      motionModel = (MotionModel)motionItems[2];
      RaLogUtil.debugLog(" motionModel.modelName :   " + motionModel.modelName);
    }
    mpx = null;

    moldMotionModel = new List<MotionModel>();

    // The same motion is cloned three times so each mold node gets its own independent motion
    // instance.
    for (int i = 0; i < 3; i++)
    {
      MotionModel tmpMotionModel = sceneWork.searchAndCloneMotionItems(motionItems, "・カビ待機");
      RaLogUtil.debugLog(" moldMotionModel :   " + moldMotionModel);
      moldMotionModel.Add(tmpMotionModel);
    }

    BackGroundTexture.createBackGroundTexture();

    StringBuilder builder = new StringBuilder();
    builder = ObjectDumper.Parse_kai(spriteHt, builder, 0, string.Empty);
    RaLogUtil.debugLog(builder);

    keyOne = "レイアウト";

    RaLogUtil.debugLog(" ここでspriteHt :   " + spriteHt.Count);
    // Builds game objects for the sprites under the layout key; the result is read back from
    // sceneWork.nodeObjectArray.
    sceneWork.createGameObjectAuto(spriteHt, keyOne, true);

    nodeObjectArray = sceneWork.nodeObjectArray;
    sceneWork.appliesHierarchy(nodeObjectArray);

    RaLogUtil.debugLog(" nodeObjectArray  : " + nodeObjectArray.Count);
    // Every motion gets a motion control except those whose first joint binds to the two excluded
    // names. Each motion must have at least one joint, because index 0 is read.
    foreach (MotionModel mm in motionItems)
    {
      MotionJoint joint = mm.m_JointArray[0];
      if (joint.bindName != "本体" && joint.bindName != "・原木")
      {
        sceneWork.createMotionControl(mm, nodeObjectArray);
      }
    }

    // 生命体リストのオブジェクト化を
    namekoItems = gameData.namekoItems;
    // Restores each stored item. Non-empty items not in mode 2 are flagged restart for Start.
    // Items in mode 2 are paid out and cleared on the spot. Empty items (type 0) are shrunk to
    // zero scale. In every case the item's own renderer is switched off, because namekoDraw draws
    // from its transform through the mesh manager.
    for (int i = 0; i < namekoItems.Count; i++)
    {
      // 生命体リストの中に「タイプ 0」（種無し）が状態によって「成長」、「待機」、「枯れ」、「なくなる」
      // のモーションで変わるため、強制的に該当のオブジェクトと同期する
      namekoObject = (GameDataNameko)namekoItems[i];

      namekoObject.nodeObjectArray = nodeObjectArray;
      namekoObject.setGameObjectIntoSelf();
      if (namekoObject.type != 0)
      {
        if (namekoObject.mode != 2)
        {
          setNamekoItemIntoGameObject(i);
          namekoObject.restart = true;
        }
        else
        {
          namekoObject.removeNamekoHarvest();
          // The item's type price is added to money, for example 300 plus a price of 50 gives 350.
          gameData.setMoney(gameData.money + GameDataNameko.NAMEKO_DATA[namekoObject.type].price);

          // 生まれて始めて作られたもを供給する場合は新しくで辞書に登録する
          if (gameData.bornFlagAtIndex(namekoObject.type) == 0)
          {
            gameData.setBornFlagAtIndex(namekoObject.type, 1);
          }
          gameData.incCropFlagAtIndex(namekoObject.type);

          namekoObject.dead();
          namekoObject.restart = false;
          namekoObject.cgid = 0;
          namekoObject.sort = 0.0f;
          // Scale (0, 0, 1) collapses x and y so the item takes no screen area until it grows
          // again.
          namekoObject.self.transform.localScale = new Vector3(0, 0, 1);
        }
      }
      else
      {
        namekoObject.restart = false;
        namekoObject.cgid = 0;
        namekoObject.sort = 0.0f;
        namekoObject.self.transform.localScale = new Vector3(0, 0, 1);
      }

      namekoObject.self.renderer.enabled = false;
    }

    // なめこを予約ｗ
    for (int i = 0; i < namekoItems.Count; i++)
    {
      // Reserves one mesh handle per item. MeshID and nmENTRY hold 27 slots, so the item count
      // must not exceed 27.
      MeshID[i] = NamekoMeshManager.getInstance().add("nameko");
    }  
    
    // Stored so frameUpDate can detect a change in gameData.moldStep and swap the wood texture.
    moldStep = gameData.moldStep;
    {
      string texturename;
      GameObject pDG;

      int woodType = gameData.woodType;
      // moldStep 0 or less picks variant "a" and anything higher picks "b"; for example, woodType
      // 2 with mold gives "mode00/plant/p_wood_03b".
      if (0 >= moldStep)
      {
        texturename = "mode00/plant/p_wood_0" + (woodType + 1) + "a";
      }
      else
      {
        if (!gameData.moldDialgFlg)
        {
          this.GetComponent<Scene_mode00_MouseClick>().rayRange = 10;
        }
        texturename = "mode00/plant/p_wood_0" + (woodType + 1) + "b";
      }
      pDG = GameObject.Find("画像");
      CreateGameObject.changeTextur(pDG, texturename);
  
      // 加湿器
      {
        int humiType = gameData.humiType;
        // The type number is offset to a texture number, which is zero-padded except for the one
        // case reaching two digits. For example, humiType 5 gives "p_humidifier_02" and humiType
        // 13 gives "p_humidifier_10".
        if (humiType != 10 + 3)
        {
          texturename = "mode00/plant/p_humidifier_0" + (humiType - 4 + 1);
        }
        else
        {
          texturename = "mode00/plant/p_humidifier_" + (humiType - 4 + 1);
        }
        pDG = GameObject.Find("・加湿器");
        CreateGameObject.changeTextur(pDG, texturename);

        // 保温機
        {
          int heatType = gameData.heatType;
          // Same scheme offset by 24: heatType 25 gives "p_heater_02" and heatType 33 gives
          // "p_heater_10".
          if (heatType != 20 + 13)
          {
            texturename = "mode00/plant/p_heater_0" + (heatType - 24 + 1);
          }
          else
          {
            texturename = "mode00/plant/p_heater_" + (heatType - 24 + 1);
          }
          pDG = GameObject.Find("・保温器");
          CreateGameObject.changeTextur(pDG, texturename);

          // 照明器
          {
            int lightType = gameData.lightType;

            // Same scheme offset by 14: lightType 15 gives "p_light_02" and lightType 23 gives
            // "p_light_10".
            if (lightType != 10 + 13)
            {
              texturename = "mode00/plant/p_light_0" + (lightType - 14 + 1);
            }
            else
            {
              texturename = "mode00/plant/p_light_" + (lightType - 14 + 1);
            }
            pDG = GameObject.Find("・照明器");
            CreateGameObject.changeTextur(pDG, texturename);
            // ドリンク
            if (gameData.drugType == 20 + 15)
            {
              GameObject go = GameObject.Find("・ドリンク");
              // Only drugType 35 changes the drink sprite's size and UV window, given as fractions
              // of a 64-pixel texture.
              CreateGameObject.changeSizeUV(go, (float)(52.0f / 64.0f), (float)(18.0f / 64.0f), (float)(1.0f / 64.0f), (float)(2.0f / 64.0f));
            }

            GameObject cno = GameObject.Find("_common_number");
            cno.transform.position = new Vector3((float)-48.0f, (float)-78.0f, (float)-50.0f);

            int money = gameData.money;

            // Digits are reversed so index 0 is the ones digit at x 0 and each higher digit sits
            // numberSpacing further left. For example, 1205 places 5, 0, 2 and 1 at x 0, -20, -40
            // and -60.
            char[] keta = money.ToString().ToCharArray();

            Array.Reverse(keta);
            PMNumberManager.getInstance().removeAll();
            for (int i = 0; i < keta.Length; i++)
            {
              PMNumberManager.getInstance().add(string.Format("D_{0}", keta[i]), new Vector2(-(i * numberSpacing), 0.0f), 0.0f, 1.0f);
            }
            PMNumberManager.getInstance().update(Time.deltaTime * 0.6f);

            AdMobActivity.startAds();

            // Game flag 4 equal to 1 queues the new-dictionary dialog and clears newDictEndFlg,
            // which holds back both the tutorial and the mold dialog in Update.
            if (gameData.gemeFlagAtIndex(4) == 1)
            {
              this.GetComponent<Scene_mode00_MouseClick>().rayRange = 10;
              newDictFlg = true;
              newDictEndFlg = false;
            }

            // Game flag 1 still 0 queues the tutorial, which Update starts once clicks are
            // enabled.
            if (gameData.gemeFlagAtIndex(1) == 0)
            {
              startTutorialFlg = true;
            }

            CreateGameObject.changeShader(Shader.Find("Unlit/Texture"), new string[] { "・背景" });
            CreateGameObject.changeShader(Shader.Find("UnlitTransparent/RGBA"), new string[]{ "・ゲージ枠" , "画像" , "・保温器",
                        "・加湿器", "・照明器", "・カビ_1:本体", "・カビ_1:胞子", "・カビ_2:本体", "・カビ_2:胞子", "・カビ_3:本体", "・カビ_3:胞子" });
            // Set only at the very end of Awake, after all textures, shaders and numbers are in
            // place.
            renderOnFlg = true;
          }
        }
      }
    }
  }

  void OnApplicationQuit()
  {
    DataSave ds = new DataSave();
    ds.save();
  }

  /// <summary>
  /// Pausing clears renderOnFlg and saves. Resuming sets it again and runs one frameUpDate
  /// immediately, so the scene refreshes before the next Update.
  /// </summary>
  void OnApplicationPause(bool pause)
  {
    if (pause)
    {
      renderOnFlg = false;
      DataSave ds = new DataSave();
      ds.save();
    }
    else
    {
      renderOnFlg = true;
      frameUpDate();
    }
  }

  //---------------
  // 始まり   
  //---------------
  private static int[] nmENTRY = new int[ 27 ];
  /// <summary>
  /// Static draw-entry table shared by Start, frameUpDate and namekoDraw. In nmENTRY the low 8 bits
  /// hold an item index and bit 0x100 marks entries drawn with the harvest art.
  /// </summary>
  private static int[] MeshID = new int[ 27 ];
  /// <summary>
  /// Number of valid entries in nmENTRY; reset before each rebuild.
  /// </summary>
  private static int nmentCTR = 0;
  /// <summary>
  /// Walks items from last to first and handles only those Awake flagged with restart, clearing the
  /// flag. Mode 0 items whose grow motion has not moved are rebound and started growing at zero
  /// scale. Mode 1 items resume idling at a random frame within the motion's range, become
  /// clickable at full alpha, and are entered in nmENTRY.
  /// </summary>
  void Start()
  {
    nmentCTR = 0;
    namekoItems = gameData.namekoItems;
    for (int i = namekoItems.Count - 1; i > -1; i--)
    {
      namekoObject = (GameDataNameko)namekoItems[i];
      if (namekoObject.restart == true)
      {
        namekoObject.restart = false;
        if (namekoObject.mode == 0)
        {
          namekoObject.bindGameObject();
          MotionValue mv = namekoObject.getMotionValueWithName("生える");
          if (!mv.movedFlg)
          {
            namekoObject.bindGameObject();
            namekoObject.namekoGrow();
            namekoObject.cgid = 0;
            namekoObject.self.transform.localScale = new Vector3(0, 0, 1);
          }
        }
        else if (namekoObject.mode == 1)
        {
          namekoObject.bindGameObject();
          MotionValue mvi = namekoObject.getMotionValueWithName("アイドル");
          namekoObject.namekoIdol();
          mvi.framePosition = MathUtil.generateRandumInt((int)mvi.minPositon, (int)mvi.maxPositon);

          // クリック可能、ソート、描画の初期化をし直す
          GetComponent<Scene_mode00_MouseClick>().namekoClickOn(i);

          namekoObject.self.renderer.material.color = new Color(1, 1, 1, 1);
          // Recorded here so namekoDraw has entries before the first frameUpDate rebuilds the
          // table.
          nmENTRY[nmentCTR++] = i;
        }
      }
    }

    // かび
    for (int i = 0; i < 3; i++)
    {
      NodeObject moldObj = sceneWork.seatchNodeObject(nodeObjectArray, moldname[i]);
      moldAlphaLink(moldObj, true, 0.0f);
    }
  }

  //---------------
  // 動作
  //---------------
  private int moldStep;

  /// <summary>
  /// Mold body node names; index i matches gameData.moldItemAtIndex(i) and moldMotionModel[i].
  /// </summary>
  private static string[] moldname = new string[] { "・カビ_1:本体", "・カビ_2:本体", "・カビ_3:本体" };

  private void Update()
  {
    // A return value of 3 from the fade sequences marks completion. Finishing the fade-in enables
    // clicks, and finishing the fade-out sets nextFlg.
    if (GetComponent<Scene_mode_base>().seqFadeIn(false) == 3)
    {
      GetComponent<Scene_mode00_MouseClick>().mouseClickOn = true;
    }
    if (GetComponent<Scene_mode_base>().seqFadeOut(false) == 3)
    { // フェードアウトが終わって、pmFlowでシーンを遷移する準備ができた
      GetComponent<Scene_mode00_MouseClick>().nextFlg = true;
    }

    // Both queued dialogs wait until clicks are enabled. The tutorial also waits for
    // newDictEndFlg, so a pending dictionary dialog always comes first.
    if (newDictFlg && GetComponent<Scene_mode00_MouseClick>().mouseClickOn)
    {
      GetComponent<Scene_mode00_MouseClick>().startNewDictDialog();
      newDictFlg = false;
    }

    if (startTutorialFlg && GetComponent<Scene_mode00_MouseClick>().mouseClickOn && newDictEndFlg )
    {
      GetComponent<Scene_mode00_MouseClick>().startTutorial();
      startTutorialFlg = false;
    }
      
    frameUpDate();
    // The mold dialog opens once, only when the screen is fully faded in and not stopped, mold
    // exists, and no tutorial or other dialog is active. Setting moldDialgFlg and game flag 5
    // keeps it from opening again.
    if (GetComponent<Scene_mode_base>().getFadeAlpha() == 0.0f && !stopFlg && gameData.moldStep != 0
      && !tutorialFlg && newDictEndFlg && !GetComponent<Scene_mode_base>().dialogEventFlg 
          && !GetComponent<Scene_mode00_MouseClick>().feedDialogFlg && !gameData.moldDialgFlg && gameData.gemeFlagAtIndex(5) == 0)
    {
      GetComponent<Scene_mode00_MouseClick>().startMoldDialog();
      gameData.moldDialgFlg = true;
      gameData.setGameFlagAtIndex(5, 1);
    }
  }

  public ArrayList namekoItems { get; set; }

  /// <summary>
  /// Sends exactly 27 update parameters, one per MeshID slot. The first nmentCTR slots draw the
  /// recorded items. The remaining slots are parked at (300, 300) with zero scale and alpha 0, so
  /// unused handles show nothing.
  /// </summary>
  private void namekoDraw()
  {
    List<NamekoMeshManager.UpdateParam> upList = new List<NamekoMeshManager.UpdateParam>();
    NamekoMeshManager.UpdateParam up = null;
    for (int i = 0; i < 27; i++)
    {
      if (i < nmentCTR)
      {
        // Entry 0x105 decodes to item 5 with the 0x100 bit set, so it is drawn with type_free
        // instead of type_plant.
        int idx = nmENTRY[i] & 0xFF;
        namekoObject = (GameDataNameko)namekoItems[idx];

        NamekoMeshManager.MeshData data;
        if ((nmENTRY[i] & 0x100) == 0)
        {
          data = namekoObject.type_plant(namekoObject.cgnum);
        }
        else
        {
          data = namekoObject.type_free( namekoObject.cgnum) ;
        }

        Vector3 pos = namekoObject.self.transform.position;
        Vector3 scl = namekoObject.self.transform.localScale;

        up = new NamekoMeshManager.UpdateParam();
        up.handle  = MeshID[i];
        up.beginU  = data.beginU;
        up.endU    = data.endU;
        up.beginV  = data.beginV;
        up.endV    = data.endV;
        up.centerX = data.centerX;
        up.centerY = data.centerY;
        up.posX    = pos.x;
        up.posY    = pos.y;
        // The item's sort value becomes the mesh depth, ordering overlapping items.
        up.posZ    = namekoObject.sort;
        up.sclX    = scl.x;
        up.sclY    = scl.y;
        up.width   = data.width;
        up.height  = data.height;
        up.alpha   = namekoObject.self.renderer.material.color.a;
      }
      else
      {
        up = new NamekoMeshManager.UpdateParam();
        up.handle = MeshID[i];
        up.beginU = 0.0f;
        up.endU = 0.1f;
        up.beginV = 0.0f;
        up.endV = 0.1f;
        up.centerX = 0.1f;
        up.centerY = 0.1f;
        up.posX = 300.0f;
        up.posY = 300.0f;
        up.posZ = 0.0f;
        up.sclX = 0;
        up.sclY = 0;
        up.width = 1;
        up.height = 1;
        up.alpha = 0.0f;
      }
      upList.Add(up);
    }
    NamekoMeshManager.getInstance().update(upList);
  }
  /// <summary>
  /// Runs even when frameUpDate skipped its state step, so mold visibility and alpha always follow
  /// the stored mold values.
  /// </summary>
  private void moldDraw()
  {
    for (int i = 0; i < 3; i++)
    {
      float mi = gameData.moldItemAtIndex(i);
      NodeObject objectMold = null;
      objectMold = sceneWork.seatchNodeObject(nodeObjectArray, moldname[i]);
      if (mi > 0.0f)
      {
        objectMold.self.renderer.enabled = true;

        moldAlphaLink(objectMold, true, mi);
      }
      else
      {
        objectMold.self.renderer.enabled = false;
      }
    }
  }

  //============================================================
  //	setNamekoItemIntoGameObject
  //	[内容]
  //	生命体のバインドネームをゲームオブジェクトにセットする
  //============================================================
  private void setNamekoItemIntoGameObject(int index)
  {
    GameDataNameko namekoData;
    namekoData = (GameDataNameko)namekoItems[index];
    namekoData.nodeObjectArray = nodeObjectArray;
  }

  //============================================================
  //	setNamekoItemIntoGameObjectWithGrow
  //	[内容]
  //	生命体のバインドネームをゲームオブジェクトにセットする(前にシーンを移動して戻ってきたの再開の場合）
  //============================================================
  private void setNamekoItemIntoGameObjectWithGrow(int index)
  {
    GameDataNameko namekoData;
    namekoData = (GameDataNameko)namekoItems[index];
    namekoData.nodeObjectArray = nodeObjectArray;
    if (namekoData.type != 0)
    {
      namekoData.bindGameObject();
    }
  }
  //============================================================
  //	moldAlphaLink
  //	[内容]
  //	カビ　αリンク
  //============================================================

  private void moldAlphaLink(NodeObject nodeObj, bool visibleFlg, float moldFloat)
  {
    if (visibleFlg)
    {
      Color cl = nodeObj.self.renderer.material.color;
      Color clr = new Color(cl.r, nodeObj.self.renderer.material.color.g, nodeObj.self.renderer.material.color.b, moldFloat);
      nodeObj.self.renderer.material.color = clr;
    }
    else
    {
      Color cl = nodeObj.self.renderer.material.color;
      Color clr = new Color(cl.r, nodeObj.self.renderer.material.color.g, nodeObj.self.renderer.material.color.b, 0);
      nodeObj.self.renderer.material.color = clr;
    }
  }

  //============================================================
  //	frameUpDate
  //	[内容]
  //	毎フレームの更新
  //============================================================

  private void frameUpDate()
  {
    if (GetComponent<Scene_mode_base>().getFadeAlpha() == 0.0f && !stopFlg)
    {
      gameData.secUpDate();
      namekoItems = gameData.namekoItems;
      
      // ここで生命体の空きを探す
      nmentCTR = 0;
      // Rebuilds nmENTRY. This loop adds items showing the normal art (cgid 0) from highest index
      // to lowest, and the next loop appends items showing the harvest art (cgid 1) with the 0x100
      // bit. Harvest-art items therefore always come after all normal ones.
      for (int i = namekoItems.Count - 1; i > -1; i--)
      {
        namekoObject = (GameDataNameko)namekoItems[i];
        // Empty items and items in mode 3 or above are excluded from drawing.
        if (namekoObject.type == 0 || namekoObject.mode >= 3)
        {
          namekoObject.draw = false;
        }
        else
        {
          namekoObject.draw = true;
          switch (namekoObject.mode)
          {
            case 0:  // なめこは生成中
              MotionValue mv = namekoObject.getMotionValueWithName("生える");
              if (!mv.movedFlg)
              {
                namekoObject.bindGameObject();
                namekoObject.namekoGrow();
                namekoObject.cgid = 0;
              }
              // When the grow motion reaches its last frame, the item switches to idle, moves to
              // mode 1 and becomes clickable.
              if (mv.framePosition >= mv.maxPositon)
              {
                namekoObject.removeGrowMotion();
                mv = namekoObject.getMotionValueWithName("アイドル");
                namekoObject.namekoIdol();
                namekoObject.mode = 1;
                GetComponent<Scene_mode00_MouseClick>().namekoClickOn(i);
              }
              break;

            case 1:  // なめこは生成りが終わった、アイドル状態
              // 何もしない。
              break;

            case 2:  // 収穫した
              MotionValue mv1 = namekoObject.getMotionValueWithName("収穫");
              // Past frame 25 of the harvest motion the item switches to the harvest art. At frame
              // 70 sound 5 plays once, guarded by soundFlg. At the last frame the item is paid out
              // and cleared as in Awake.
              if (25.0f < mv1.framePosition)
              {
                namekoObject.cgid = 1;
              }
              if (70.0f <= mv1.framePosition && namekoObject.soundFlg)
              {
                SoundUtil.soundPlayOnShotNamekoSE(5);
                namekoObject.soundFlg = false;
              }
              if (mv1.framePosition >= mv1.maxPositon)
              {
                namekoObject.removeNamekoHarvest();
                int ngType = namekoObject.type;
                gameData.setMoney(gameData.money + GameDataNameko.NAMEKO_DATA[ngType].price);

                // 生まれて始めて作られたもを供給する場合は新しくで辞書に登録する
                if (gameData.bornFlagAtIndex(ngType) == 0)
                {
                  gameData.setBornFlagAtIndex(ngType, 1);
                }
                gameData.incCropFlagAtIndex(ngType);

                namekoObject.dead();
              }
              break;
          }
        }

        if (namekoObject.draw && (namekoObject.cgid == 0))
        {
          nmENTRY[nmentCTR++] = i;
        }
      }
      for (int i = 0; i < namekoItems.Count; i++)
      {
        namekoObject = (GameDataNameko)namekoItems[i];
        if (namekoObject.draw && (namekoObject.cgid == 1))
        {
          nmENTRY[nmentCTR++] = (i + 0x100);
        }
      }

      for (int i = 0; i < 3; i++)
      {
        float mi = gameData.moldItemAtIndex(i);
        string moldNameStr = string.Empty;

        NodeObject objectMold = null;
        objectMold = sceneWork.seatchNodeObject(nodeObjectArray, moldname[i]);
        moldNameStr = moldname[i];

        // A positive mold value grows by 0.01 each stepped frame, for example 0.50 becomes 0.51,
        // and that value is used as the node's alpha.
        if (mi > 0.0f)
        {
          gameData.setMoldItemIndex(i, mi + 0.01f);
          objectMold.visible = true;
          objectMold.self.renderer.enabled = true;

          moldAlphaLink(objectMold, true, mi);

          // A missing BoxCollider is treated as not yet clickable, so the click handler and the
          // mold's motion binding run only on the first visible frame.
          if (objectMold.self.GetComponent<BoxCollider>() == null)
          {
            GetComponent<Scene_mode00_MouseClick>().moldClickOn(i);
            MotionModel moldMotionModel = this.moldMotionModel[i];
            sceneWork.setMotionGameObjectWithNewBindName(moldMotionModel, nodeObjectArray, moldNameStr);
          }
        }
        else
        {
          objectMold.visible = false;
          objectMold.self.renderer.enabled = false;

          moldAlphaLink(objectMold, false, mi);

          // Once the mold value is 0 or less, a remaining collider means the mold is still
          // clickable, so moldClickOff removes that.
          if (objectMold.self.GetComponent<BoxCollider>() != null)
          {
            GetComponent<Scene_mode00_MouseClick>().moldClickOff(i);
          }
        }
      }

      // On a mold step change the wood image is rebuilt with the stored rectangle and size, and
      // the node's self is replaced by the new object.
      if (gameData.moldStep != moldStep)
      {
        moldStep = gameData.moldStep;

        int woodType = gameData.woodType;
        string texturename = string.Empty;

        if (moldStep > 0)
        {
          texturename = "b";
        }
        else
        {
          texturename = "a";
        }

        texturename = "mode00/plant/p_wood_0" + (1 + woodType) + texturename;

        NodeObject objectOne = null;
        objectOne = sceneWork.seatchNodeObject(nodeObjectArray, "画像");

        float[] objOneRect = objectOne.rectangle;
        float[] objOneSize = objectOne.size;

        GameObject tempGo = CreateGameObject.createTexturAgain(
                  objectOne.self,
                  texturename, true,
                  objOneRect[2], objOneRect[3], 0.0f,
                  objOneRect[0], objOneRect[1],
                  objOneSize[0], objOneSize[1],
                  objOneSize[2], objOneSize[3]
                  );

        objectOne.self = tempGo;
      }
    }

    namekoDraw();
    moldDraw();

    // 尺の調整 
    TimeSpan sub = gameData.goneDate - gameData.feedDate;
    double val2 = sub.TotalSeconds;

    sub = gameData.goneDate - gameData.thisDate;
    double val1 = sub.TotalSeconds;

    int nv = (int)(val1 * 156 / val2);
    GetComponent<GoGauge>().nowValue = nv;

    if (nv <= 0)
    {
      GetComponent<Scene_mode00_MouseClick>().resetFeedButton();
    }
    // 栄養剤　生命維持装置　表示
    NodeObject no1 = ArrayUtil.getNodeObject(nodeObjectArray, "・ドリンク");
    // The drink icon shows while drugTime is positive, and the life-support icon while keepTime is
    // positive.
    if (gameData.drugTime > 0)
    {
      no1.self.renderer.enabled = true;
    }
    else
    {
      no1.self.renderer.enabled = false;
    }

    NodeObject no2 = ArrayUtil.getNodeObject(nodeObjectArray, "・生命維持装置");
    if (gameData.keepTime > 0)
    {
      no2.self.renderer.enabled = true;
    }
    else
    {
      no2.self.renderer.enabled = false;
    }

    // 所持金
    int money = gameData.money;
    // Same digit layout as in Awake, but drawn at scale 0.9 instead of 1.0.
    char[] keta = money.ToString().ToCharArray();
    Array.Reverse(keta);
    PMNumberManager.getInstance().removeAll();
    for (int i = 0; i < keta.Length; i++)
    {
      PMNumberManager.getInstance().add(string.Format("D_{0}", keta[i]), new Vector2(-(i * numberSpacing), 0.0f), 0.0f, 0.9f);
    }
    PMNumberManager.getInstance().update(Time.deltaTime * 0.6f);
  }

  /// <summary>
  /// Horizontal distance between money digits, used by both Awake and frameUpDate.
  /// </summary>
  private float numberSpacing = 20.0f;
}
