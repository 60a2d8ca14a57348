/*
 * Runs the shop screen at a 320×480 design size. Awake builds the layout from cached or freshly
 * parsed XML, binds four named motions to control slots, and marks consumables as buyable or
 * locked from the player's current state. Each Update advances those motions, plays the top-menu
 * entrance once the fade-in finishes, and steps a timed state machine in shopEventMode. That state
 * machine swaps the top menu for the product list, turns pages on arrow taps and returns on the
 * back tap. Afterwards the four product slots and every digit are redrawn from itemTop, itemNum
 * and pageNum (set through setSubMenuParam) and from GameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;


/// <summary>
/// Camera, MotionTimer, Scene_mode_base and Scene_mode01_MouseClick are fetched from this
/// GameObject with GetComponent and used without null checks, so all four must be present on it.
/// </summary>
public class Scene_mode01 : MonoBehaviour
{
	//メインメニュー用タグ。
	public
		const int kTagId_None = 0;			//タグ無し。

	public
		const int kTagId_LArrow = 1;		//←矢印タップ。

	public
		const int kTagId_RArrow = 2;		//→矢印タップ。

	public
		const int kTagId_Back = 3;			//もどる矢印タップ。

    /// <summary>
    /// Sprite model table for the layout, keyed like the XML path; Awake either fills a new one by
    /// parsing or reuses the cached table from gameData.
    /// </summary>
    public Hashtable spriteHt;
    private SceneWorkUtil sceneWork;
    private int itemNum;
    private int pageMax;
    private int itemOnePrice;
    private int itemTwoPrice;
    private int itemThrPrice;
    private int itemFourPrice;
    /// <summary>
    /// Stays -1 until the polled fade-in reports completion; 0 then starts the top-menu entrance,
    /// and 1 waits for it to end before clicks are enabled.
    /// </summary>
    private int fadeInMode;
    private int counter;
    /// <summary>
    /// Shared delay: pushWaitWithSecond sets a wait, and checkWaitWithSecond gates every
    /// shopEventMode step, so no step runs until the last pushed wait has passed.
    /// </summary>
    private EffectUtil effect;
    /// <summary>
    /// Group key handed to createGameObjectAuto in Awake to build the layout objects.
    /// </summary>
    private string keyOne = string.Empty;
    /// <summary>
    /// Horizontal distance between digits of the money figure drawn in Awake.
    /// </summary>
    private float numberSpacing = 20;


    //定義：サブメニュー用のモーション制御に使うワーク構造体
    public struct sMWork
    {
        /// <summary>
        /// status holds 0 idle, 1 start requested, 2 playing or 3 finished; setIndexedMotionNo
        /// writes 1 and sMControlUpdate moves it on to 2 and then 3.
        /// </summary>
        public int id;          //モーション固有番号
        public string name;     //モーション名
        public int status;      //モーション制御状態

        public sMWork(int id, string name, int status)
        {
            this.id = id; this.name = name; this.status = status;
        }
    }

    public struct ItemData
    {
        /// <summary>
        /// Key into gameData's item flags and the value compared with woodType, lightType, humiType
        /// and heatType; it is not the row position in S_itemTable.
        /// </summary>
        public int itemIndex;
        /// <summary>
        /// Cell in the item icon atlas, turned into UV coordinates by setItemRectSize.
        /// </summary>
        public int rectIndex;
        public int price;
        public int keyNameko;
        public string itemName;
        public ItemData(int itemIndex, int rectIndex, int price, int keyNameko, string itemName)
        {
            this.itemIndex = itemIndex; this.rectIndex = rectIndex; this.price = price; this.keyNameko = keyNameko; this.itemName = itemName;
        }
    }

    /// <summary>
    /// Rows are grouped by category and read by position as itemTop + page offset + slot. Heater
    /// rows at positions 14–23 carry itemIndex 24–33, and lighting rows at 24–33 carry 14–23, so
    /// position and itemIndex agree only for logs, humidifiers and consumables. rectIndex skips 4,
    /// 15, 26 and 37 between the groups.
    /// </summary>
    public static ItemData[] S_itemTable =
    {
		//原木
		new ItemData(0,0,0,0,"なめこ原木"),	//0
		new ItemData(1,1,2000,7,"耐カビ性なめこ原木"),	//1
		new ItemData(2,2,10000,21,"逆境の原木"),	//2
		new ItemData(3,3,24000,27,"奇跡の原木"),	//3
		//加湿器
		new ItemData(4,5,0,0,	"ボロの加湿器"),		//4
		new ItemData(5,6,240,0,	"普通の加湿器"),		//5
		new ItemData(6,7,480,4,	"強化加湿器"),		//6
		new ItemData(7,8,960,6,	"じめっとさん"),		//7
		new ItemData(8,9,1800,7,	"スーパーじめっとさん"),	//8
		new ItemData(9,10,2500,14,	"改良型加湿器"),		//9
		new ItemData(10,11,5200,17,	"ソロなめこシャワー"),	//10
		new ItemData(11,12,10000,21,"デュオなめこシャワー"),	//11
		new ItemData(12,13,18000,24,"トリオなめこシャワー"),	//12
		new ItemData(13,14,24000,27,"究極の加湿器"),		//13
		//保温器
		new ItemData(24,16,0,0,	"ボロの保温器"),		//14
		new ItemData(25,17,240,0,	"普通の保温器"),		//15
		new ItemData(26,18,480,4,	"強化保温器"),		//16
		new ItemData(27,19,960,6,	"常春クン"),		//17
		new ItemData(28,20,1800,7,	"スーパー常春クン"),	//18
		new ItemData(29,21,2500,14,	"改良型保温器"),		//19
		new ItemData(30,22,5200,17,	"なめこウォーマー"),	//20
		new ItemData(31,23,10000,21,"真・なめこウォーマー"),	//21
		new ItemData(32,24,18000,24,"超栽培なめこウォーマーＤＸ"),	//22
		new ItemData(33,25,24000,27,"究極の保温器"),		//23
		//照明器
		new ItemData(14,27,0,0,	"ボロの照明器"),		//24
		new ItemData(15,28,280,0,	"普通の照明器"),		//25
		new ItemData(16,29,640,4,	"強化照明器"),		//26
		new ItemData(17,30,1160,6,	"ピカりん"),		//27
		new ItemData(18,31,2400,7,	"スーパーピカり"),	//28
		new ItemData(19,32,3900,14,	"改良型照明器"),		//29
		new ItemData(20,33,7700,17,	"なめこライト【流星】"),	//30
		new ItemData(21,34,16000,21,"なめこライト【月光】"),	//31
		new ItemData(22,35,24000,24,"なめこライト【太陽】"),	//32
		new ItemData(23,36,32000,27,"究極の照明器"),		//33
		//消耗品
		new ItemData(34,38,800,0,	"栄養剤"),		//34
		new ItemData(35,39,2000,0,"栄養剤Ｇ"),		//35
		new ItemData(36,40,250,0,	"生命維持装置ハーフ"),//36
		new ItemData(37,41,500,0,	"生命維持装置２４時"),//37
		new ItemData(38,42,30,0,	"カビスレイヤー")		//38
    };

    //ショップモードに使うワーク
    public ArrayList nodeObjectArray { get; set; }
    public ArrayList motionItems { get; set; }
    public ArrayList moveMotions { get; set; }
    /// <summary>
    /// Four motion-control slots; an id of -1 marks a slot that sMControlUpdate skips. Awake fills
    /// all four, and the array index is the number passed to setIndexedMotionNo and
    /// getIndexedMotionEnd.
    /// </summary>
    public sMWork[] smw = { new sMWork(-1, string.Empty, 0), new sMWork(-1, string.Empty, 0), new sMWork(-1, string.Empty, 0), new sMWork(-1, string.Empty, 0) };

    public GameData gameData { get; set; }
    /// <summary>
    /// -1 means idle. Code in this class only resets it to -1, increments it or jumps between
    /// states, so the shop sequence starts only when it is set to 0 from outside.
    /// </summary>
    public int shopEventMode { get; set; }
    /// <summary>
    /// While true, Update stops redrawing the product slots and the digits.
    /// </summary>
    public bool fadeOutFlg { get; set; }
    public bool shopModeFlg { get; set; }
    /// <summary>
    /// True only between a tap on an arrow and the page turn; during that time upDateItem leaves
    /// the arrow renderers alone so the pressed graphic stays visible.
    /// </summary>
    public bool leftPageEventFlg { get; set; }
    public bool rightPageEventFlg { get; set; }
    /// <summary>
    /// Visibility switches for the digit groups in numericDisplayUpdata; the four per-slot flags
    /// are also rewritten every frame by upDateItem, depending on whether the slot holds an item.
    /// </summary>
    public bool npDispFlg { get; set; }
    public bool itemOneFLg { get; set; }
    public bool itemTwoFlg { get; set; }
    public bool itemThrFlg { get; set; }
    public bool itemFourFlg { get; set; }
    public bool gradeDispFlg { get; set; }
    public bool pageNumFlg { get; set; }
    public bool pageMaxFlag { get; set; }
    public bool startTutorialFlg { get; set; }
    public bool tutorialInFlg { get; set; }
    public bool tutorialOutFlg { get; set; }
    /// <summary>
    /// Tag of the last tapped control. State 16 matches it against the kTagId constants and then
    /// resets it to 0, so one tap is acted on once.
    /// </summary>
    public int hitId { get; set; }
    /// <summary>
    /// Row in S_itemTable of the current category's first item; together with pageNum it changes
    /// only through setSubMenuParam and the page-turn methods.
    /// </summary>
    public int itemTop { get; private set; }
    public int pageNum { get; private set; }

    /// <summary>
    /// Sets every counter, flag and helper to its start value, and creates sceneWork and effect,
    /// which later steps depend on. Drawing switches start true, while the sequence markers
    /// shopEventMode and fadeInMode start at -1, meaning idle.
    /// </summary>
    private void init()
    {
        itemTop = 0;
        itemNum = 0;
        pageNum = 0;
        pageMax = 0;
        shopEventMode = -1;
        sceneWork = new SceneWorkUtil();
        nodeObjectArray = new ArrayList();
        effect = new EffectUtil();
        moveMotions = new ArrayList();
        moveMotions = new ArrayList();
        spriteHt = null;
        keyOne = string.Empty;
        fadeOutFlg = false;
        gameData = null;
        shopModeFlg = false;
        leftPageEventFlg = false;
        rightPageEventFlg = false;
        npDispFlg = true;
        itemOneFLg = true;
        itemTwoFlg = true;
        itemThrFlg = true;
        itemFourFlg = true;
        gradeDispFlg = true;
        pageNumFlg = true;
        pageMaxFlag = true;
        itemOnePrice = 0;
        itemTwoPrice = 0;
        itemThrPrice = 0;
        itemFourPrice = 0;

        // サブメニュー用
        startTutorialFlg = false;
        tutorialInFlg = false;
        tutorialOutFlg = false;
        fadeInMode = -1;
        hitId = 0;
    }

    private void Awake()
    {
        //カメラをアプリ解像度に合わせる。
        RaCameraOrthoUtil.InitParam initParam = new RaCameraOrthoUtil.InitParam();
        // Fits the orthographic camera to a 320×480 design resolution anchored at the bottom
        // centre.
        initParam.appWidth = 320;
        initParam.appHeight = 480;
        initParam.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_BOTTOM;
        RaCameraOrthoUtil.fit(GetComponent<Camera>(), initParam);

        // Must run before the rest of Awake, because sceneWork and the gameData reference are used
        // further down.
        init();

        //SE設定
        SoundUtil.addComponentAudioSourceNamekoSE();

        //モーションタイマー初期化。
        MotionTimer mt = GetComponent<MotionTimer>();
        mt.init();

        //文字初期化
		List<PMNumberManager.InitParam> numberInitParamList = new List<PMNumberManager.InitParam>();
		// Builds one digit font entry named REP_01 from the common_number animation JSON, the
		// common_ja texture and a vertex-colour shader, then passes the list to PMNumberManager
		// with -200 as its first argument.
		PMNumberManager.InitParam numberInitParam = new PMNumberManager.InitParam();
        numberInitParam.name = "REP_01";
        numberInitParam.shader = (Shader)Resources.Load("Shader/RaTransVerCol", typeof(Shader));
		TextAsset json = (TextAsset)Resources.Load("common_number", typeof(TextAsset));
        numberInitParam.animData = new RaAnimData();
        numberInitParam.animData.initializeFromJson(json.text);
        Texture texture = (Texture)Resources.Load("common/common_ja", typeof(Texture));
        numberInitParam.texture = texture;
        numberInitParamList.Add(numberInitParam);
        PMNumberManager.initialize(-200,numberInitParamList);

        //GameData参照をキープ
        gameData = GameData.getInstance();
        //ブラックマット表示
        sceneWork.createBlackMatSprite();

        //XMLファイルから情報を抜きだすための準備
        string str = "mode01/";
        // The layout name is localized, and the combined path serves both as the resource path for
        // parsing and as the key into both gameData caches.
        string fileName = LocalizeUtil.localizeApp("layout_mode01");
        TextAsset text = gameData.cacheXML.get(str + fileName);
        ReadProcessXml readXml = new ReadProcessXml();
        // On a cache miss the XML is parsed, sprites go into a new table and motions are read from
        // the element. On a hit the cached sprite table is reused and motions are read straight
        // from the cached text.
        if (null == text)
        {
            spriteHt = new Hashtable();
            XmlElement xmlElement = readXml.parseXml(str + fileName);
            readXml.readSpriteModel(str, spriteHt, xmlElement);
            readXml.readMotionModel(xmlElement);
            motionItems = readXml.motionItems;
        }
        else
        {
            spriteHt = gameData.cacheHashtable.get(str + fileName);
            motionItems = readXml.readMotionModelTextAsset(text);
        }

        readXml = null;

        keyOne = "レイアウト";
        // Creates the layout objects from spriteHt under the layout key, then applies the
        // parent–child relations between the created nodes.
        sceneWork.createGameObjectAuto(spriteHt, keyOne, true);
        nodeObjectArray = sceneWork.nodeObjectArray;

        sceneWork.appliesHierarchy(nodeObjectArray);
        BackGroundTexture.createBackGroundTexture();

        //モーションセットアップ
        //scene_mode01用、モーション付与
        foreach (MotionModel setMotNode in motionItems)
        {
            // Attaches each parsed motion to its nodes; the names registered in the slots below
            // are later looked up in this same motionItems list.
            sceneWork.createMotionControlWithSetMotion(setMotNode, nodeObjectArray);
        }
        // Switches the background sprite to an unlit texture shader. The next four calls fill
        // slots 0–3 with top-menu entrance, top-menu exit, product entrance and product exit, and
        // those slot numbers are used everywhere setIndexedMotionNo is called.
        CreateGameObject.changeShader(Shader.Find("Unlit/Texture"), new string[] { "・背景" });
        //ショップ画面のモーション制御
        setIndexedMotions(0, "トップメニュー登場");
        setIndexedMotions(1, "トップメニュー退場");
        setIndexedMotions(2, "商品登場");
        setIndexedMotions(3, "商品退場");

        //消耗品の使用状況に応じて購入可否を設定する。
        if (0 != gameData.drugType)
        {
            // Flag 0 shows the lock in upDateItem and 1 leaves the item open. While a drug type is
            // active, both nutrient items (itemIndex 34 and 35) are set to 0; otherwise they are
            // set to 1.
            gameData.setItemFlagAtIndex(34, 0);
            gameData.setItemFlagAtIndex(35, 0);
        }
        else
        {
            gameData.setItemFlagAtIndex(34, 1);
            gameData.setItemFlagAtIndex(35, 1);
        }

        // Same rule for the two life-support items, 36 and 37, keyed on keepType.
        if (0 != gameData.keepType)
        {
            gameData.setItemFlagAtIndex(36, 0);
            gameData.setItemFlagAtIndex(37, 0);
        }
        else
        {
            gameData.setItemFlagAtIndex(36, 1);
            gameData.setItemFlagAtIndex(37, 1);
        }

        // Inverted for the mold item 38: it is opened (1) only while moldStep is nonzero.
        if (0 != gameData.moldStep)
        {
            gameData.setItemFlagAtIndex(38, 1);
        }
        else
        {
            gameData.setItemFlagAtIndex(38, 0);
        }


        // Digits are reversed so that i = 0 is the ones digit at x = -68, with each further digit
        // 20 units to the left; 1234 puts 4 at -68, 3 at -88, 2 at -108 and 1 at -128.
        int num = gameData.money;
        char[] charaList = num.ToString().ToCharArray();
        System.Array.Reverse(charaList);
        for (int i = 0; i < charaList.Length; i++)
        {
            PMNumberManager.getInstance().add("D_" + charaList[i], new Vector2(-68 - (i * numberSpacing), -220), 0, 0.8f);
        }
        // Advances the number layer once. numericDisplayUpdata removes all digits on every call,
        // so this figure lasts only until Update first reaches it.
        PMNumberManager.getInstance().update(Time.deltaTime * 0.6f);

        //サブメニュー制御用
        GameObject subMenu = GameObject.Find("※サブメニュー");
        // Places the submenu at x = 224. numericDisplayUpdata reads this x every frame, so the
        // price and page digits follow the submenu as it moves.
        Vector3 pos = new Vector3(224,0,-70);
        subMenu.transform.position = pos;

        AdMobActivity.startAds();

        // While game flag 2 is still 0, the tutorial is scheduled; the first Update starts it.
        if (0 == gameData.gemeFlagAtIndex(2))
        {
            startTutorialFlg = true;
        }
    }

    private void OnApplicationQuit()
    {
        DataSave datasave = new DataSave();
        datasave.save();
    }

    //アプリ休止・再開時
    private void OnApplicationPause(bool pause)
    {
        // Saves only when the application is paused; a resume arrives with false and does nothing.
        if (pause)
        {
            DataSave datasave = new DataSave();
            datasave.save();
        }
    }

    /// <summary>
    /// Starts the fade-in. Update then polls the same sequencer with false and treats a return of 3
    /// as finished.
    /// </summary>
    private void Start()
    {
        //フェイド設定
        GetComponent<Scene_mode_base>().seqFadeIn(true);
    }

    /// <summary>
    /// Update
    /// </summary>
    private void Update()
    {
        //経過時間
        gameData.secUpDate();
        //サブメニュー制御用モーション
        sMControlUpdate();

        // A return of 3 from the polled fade-in moves fadeInMode from -1 into the entrance
        // sequence below.
        if (3 == GetComponent<Scene_mode_base>().seqFadeIn(false)) //フェードイン完了
        {
            fadeInMode ++;
        }
        // When the fade-out finishes, nextFlg is set on the click component.
        if (3 == GetComponent<Scene_mode_base>().seqFadeOut(false)) //フェードアウト完了
        {
            GetComponent<Scene_mode01_MouseClick>().nextFlg = true;
        }

        switch (fadeInMode)
        {
            case -1:
                break;
            case 0:
                // Starts slot 0 (top-menu entrance) and moves on in the same frame.
                setIndexedMotionNo(0); //トップメニュー登場
                fadeInMode ++;
                break;
            case 1:
                // Clicks are switched on only after slot 0 reaches status 3, so the menu cannot be
                // tapped while it slides in.
                if (getIndexedMotionEnd(0))
                {
                    GetComponent<Scene_mode01_MouseClick>().mouseClickOn = true;
                    fadeInMode ++;
                }
                break;
        }

        // Starts the tutorial once; clearing the flag keeps it from restarting on later frames.
        if (startTutorialFlg)
        {
            GetComponent<Scene_mode01_MouseClick>().startTutorial();
            startTutorialFlg = false;
        }

        // States that push no wait, such as 16, are rechecked every frame; the others run once and
        // then hold the machine for their pushed delay.
        if (effect.checkWaitWithSecond())
        {
            switch (shopEventMode)
            {
                case -1:
                    break;
                case 0:
                    // The top menu leaves. After 0.75 s, state 1 resets the category buttons and
                    // brings the products in; after another 0.75 s, state 2 switches hit-testing
                    // to the submenu and parks the machine in 16.
                    setIndexedMotionNo(1); //トップメニュー退場
                    effect.pushWaitWithSecond(0.75f);
                    shopEventMode ++;
                    break;
                case 1:
                    initMainMenuVisible();
                    setIndexedMotionNo(2); //商品登場
                    effect.pushWaitWithSecond(0.75f);
                    shopEventMode ++;
                    break;
                case 2:
                    // Submenu colliders, ray range 1000 and the back-button wait are set up here,
                    // then the machine idles in 16 waiting for a tap.
                    GetComponent<Scene_mode01_MouseClick>().setColliderSubMenu();
                    GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
                    GetComponent<Scene_mode01_MouseClick>().backButtonWaitFlg = true;
                    shopEventMode = 16;
                    break;
                case 16:
                    // Left arrow goes to 20 and right arrow to 24. Back removes the submenu
                    // colliders and goes to 240 after a 0.25 s wait. Any other value does nothing,
                    // and hitId is cleared either way.
                    if (kTagId_LArrow == hitId)
                    {
                        shopEventMode = 20;
                    }
                    else if (kTagId_RArrow == hitId)
                    {
                        shopEventMode = 24;
                    }
                    else if (kTagId_Back == hitId)
                    {
                        effect.pushWaitWithSecond(0.25f);
                        shopEventMode = 240;
                        GetComponent<Scene_mode01_MouseClick>().removeColliderSubMenu();
                        GetComponent<Scene_mode01_MouseClick>().backButtonWaitFlg = false;
                    }
                    hitId = 0;
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    // Shows the pressed left arrow and raises leftPageEventFlg, so upDateItem does
                    // not overwrite the arrow renderers during the 0.25 s before state 21 turns
                    // the page.
                    SoundUtil.soundPlayOnShotNamekoSE(2);
                    GameObject.Find("・←:有効").renderer.enabled = false;
                    GameObject.Find("・←:選択").renderer.enabled = true;
                    leftPageEventFlg = true;
                    effect.pushWaitWithSecond(0.25f);
                    shopEventMode ++;
                    break;
                case 21:
                    // Turns the page with wrap-around, restores both arrow graphics, clears the
                    // busy flag, and returns to 16 after another 0.25 s.
                    leftPageNum();
                    initArrowVisible();
                    leftPageEventFlg = false;
                    GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    effect.pushWaitWithSecond(0.25f);
                    shopEventMode = 16;
                    break;
                case 22:
                    break;
                case 23:
                    break;
                case 24:
					// Mirror of states 20–21 for the right arrow, turning the page forward
					// instead.
					SoundUtil.soundPlayOnShotNamekoSE(2);
                    GameObject.Find("・→:有効").renderer.enabled = false;
                    GameObject.Find("・→:選択").renderer.enabled = true;
                    rightPageEventFlg = true;
                    effect.pushWaitWithSecond(0.25f);
                    shopEventMode ++;
                    break;
                case 25:
                    rightPageNum();
                    initArrowVisible();
                    rightPageEventFlg = false;
                    GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    effect.pushWaitWithSecond(0.25f);
                    shopEventMode = 16;
                    break;
                case 240:
                    // Back sequence: pressed graphic for 0.25 s, then product exit for 1 s, then
                    // the top-menu entrance with the back button restored for 1 s. Finally
                    // main-menu colliders are set and the machine returns to idle at -1.
                    SoundUtil.soundPlayOnShotNamekoSE(1);
                    GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
                    GetComponent<Scene_mode01_MouseClick>().backButtonFlg = false;
                    GameObject.Find("・戻る:有効").renderer.enabled = false;
                    GameObject.Find("・戻る:選択").renderer.enabled = true;
                    effect.pushWaitWithSecond(0.25f);
                    shopEventMode ++;
                    break;
                case 241:
                    Debug.Log("0xf1");
                    setIndexedMotionNo(3); //商品退場
                    effect.pushWaitWithSecond(1f);
                    shopEventMode ++;
                    break;
                case 242:
                    Debug.Log("0xf2");
                    initBackButtonVisible();
                    setIndexedMotionNo(0); //トップメニュー登場
                    effect.pushWaitWithSecond(1f);
                    shopEventMode++;
                    break;
                case 243:
                    Debug.Log("0xf3");
                    GetComponent<Scene_mode01_MouseClick>().setColliderMainMenu();
                    GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
                    GetComponent<Scene_mode01_MouseClick>().backButtonFlg = false;
                    shopEventMode = -1;
                    break;
            }
        }

        // Slots and digits are rebuilt every frame unless a fade-out has begun.
        if (fadeOutFlg == false)
        {
            upDateItem();
            numericDisplayUpdata();
        }
    }


    /***
     * アイテム表示を更新する
     */


    private void upDateItem()
    {
        // num is the offset of the page's first item within the category. Example: itemTop 4 and
        // itemNum 10 give pageMax 3; on pageNum 2, num is 8, slots 0 and 1 show rows 12 and 13,
        // and slots 2 and 3 are hidden because 10 and 11 reach itemNum.
        int num = pageNum * 4;

        for (int i = 0; i < 4; i ++)
        {
            GameObject targetObject 	= null;		//商品枠
            GameObject itemObject 		= null;		//アイテム
            GameObject lockObject 		= null;		//ロック
            GameObject useObject 		= null;		//使用中
            GameObject boughtObject 	= null;		//購入済み
            // The arrow objects are looked up on every slot pass; only the arrow block at the end
            // of the visible branch uses them.
            GameObject leftArrowOn 		= GameObject.Find("・←:有効");
            GameObject leftArrowOn2 	= GameObject.Find("・←:選択");
            GameObject rightArrowOn 	= GameObject.Find("・→:有効");
            GameObject rightArrowOn2 	= GameObject.Find("・→:選択");


            // Slot i uses the layout group ・商品_ followed by i + 1.
            switch (i)
            {
                case 0:
                    targetObject = GameObject.Find("・商品_1:・商品枠");
                    itemObject = GameObject.Find("・商品_1:・商品");
                    lockObject = GameObject.Find("・商品_1:・ロック");
                    useObject = GameObject.Find("・商品_1:・使用中");
                    boughtObject = GameObject.Find("・商品_1:・購入済み");

                    break;
                case 1:
                    targetObject = GameObject.Find("・商品_2:・商品枠");
                    itemObject = GameObject.Find("・商品_2:・商品");
                    lockObject = GameObject.Find("・商品_2:・ロック");
                    useObject = GameObject.Find("・商品_2:・使用中");
                    boughtObject = GameObject.Find("・商品_2:・購入済み");
                    break;
                case 2:
                    targetObject = GameObject.Find("・商品_3:・商品枠");
                    itemObject = GameObject.Find("・商品_3:・商品");
                    lockObject = GameObject.Find("・商品_3:・ロック");
                    useObject = GameObject.Find("・商品_3:・使用中");
                    boughtObject = GameObject.Find("・商品_3:・購入済み");
                    break;
                case 3:
                    targetObject = GameObject.Find("・商品_4:・商品枠");
                    itemObject = GameObject.Find("・商品_4:・商品");
                    lockObject = GameObject.Find("・商品_4:・ロック");
                    useObject = GameObject.Find("・商品_4:・使用中");
                    boughtObject = GameObject.Find("・商品_4:・購入済み");
                    break;
            }

            // Past the end of the category, all five renderers are turned off and the slot flag is
            // cleared, which also stops numericDisplayUpdata from drawing its price.
            if(num + i >= itemNum)
            {
                //非表示
                targetObject.renderer.enabled = false;
                itemObject.renderer.enabled = false;
                lockObject.renderer.enabled = false;
                useObject.renderer.enabled = false;
                boughtObject.renderer.enabled = false;
                switch (i)
                {
                    case 0:
                        itemOneFLg = false;
                        break;
                    case 1:
                        itemTwoFlg = false;
                        break;
                    case 2:
                        itemThrFlg = false;
                        break;
                    case 3:
                        itemFourFlg = false;
                        break;
                }
            }
            else
            {
                switch (i)
                {
                    case 0:
                        itemOneFLg = true;
                        break;
                    case 1:
                        itemTwoFlg = true;
                        break;
                    case 2:
                        itemThrFlg = true;
                        break;
                    case 3:
                        itemFourFlg = true;
                        break;
                }

                //表示
                ItemData data = S_itemTable[itemTop + num + i];
                // The slot's price is kept for numericDisplayUpdata, which draws it in the same
                // frame.
                switch (i)
                {
                    case 0:
                        itemOnePrice = data.price;
                        break;
                    case 1:
                        itemTwoPrice = data.price;
                        break;
                    case 2:
                        itemThrPrice = data.price;
                        break;
                    case 3:
                        itemFourPrice = data.price;
                        break;
                }
                targetObject.renderer.enabled = true;
                itemObject.renderer.enabled = true;
                // Flag 0 shows the lock and 2 shows the bought mark; any other value shows
                // neither.
                int itemFlag = gameData.itemFlagAtIndex(data.itemIndex);
                if (itemFlag == 0)
                {
                    lockObject.renderer.enabled = true;
                }
                else
                {
                    lockObject.renderer.enabled = false;
                }
                if (2 == itemFlag)
                {
                    boughtObject.renderer.enabled = true;
                }
                else
                {
                    boughtObject.renderer.enabled = false;
                }

                //使用判定
                useObject.renderer.enabled = false;
                // The in-use mark applies only to bought equipment below itemIndex 34, which
                // excludes consumables, and only when the item equals one of the four equipped
                // types.
                if (2 == itemFlag && 34 > data.itemIndex)
                {
                    if (data.itemIndex == gameData.woodType ||
                        data.itemIndex == gameData.lightType ||
                        data.itemIndex == gameData.humiType ||
                        data.itemIndex == gameData.heatType)
                    {
                        useObject.renderer.enabled = true;
                    }
                    else
                    {
                        useObject.renderer.enabled = false;
                    }
                }

                // Selects this item's icon cell in the atlas.
                setItemRectSize(itemObject, data.rectIndex);

                //矢印ボタン制御
                if (leftPageEventFlg == false && rightPageEventFlg == false)
                {
                    // Runs only when no page turn is in progress. Both the normal and the pressed
                    // arrow renderers go on when there is more than one page and off otherwise,
                    // and the busy flag is cleared. Because it sits inside the visible branch, it
                    // is reached only when the page has at least one item.
                    if(1 < pageMax)
                    {
                        leftArrowOn.renderer.enabled = true;
                        leftArrowOn2.renderer.enabled = true;
                        GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }
                    else
                    {
                        leftArrowOn.renderer.enabled = false;
                        leftArrowOn2.renderer.enabled = false;
                        GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }
                    
                    if(1 < pageMax)
                    {
                        rightArrowOn.renderer.enabled = true;
                        rightArrowOn2.renderer.enabled = true;
                        GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }
                    else
                    {
                        rightArrowOn.renderer.enabled = false;
                        rightArrowOn2.renderer.enabled = false;
                        GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }
                }

            }
        }
    }


    /**
     * @brief テクスチャを切り替える
     * @param targetName ゲームオブジェクト名 （String）
     * @param texturePath テクスチャのパス    （String）
     */
    void changeGameObjectTexture(string targetName, string texturePath)
    {
        // Finds the object by name and swaps its texture for the one at the given path.
        GameObject targetObject = GameObject.Find(targetName);
        CreateGameObject.changeTextur(targetObject, texturePath);
    }

    /**
     * @brief 矩形情報を切り替える
     * @param targetObject ゲームオブジェクト
     * @param rectValue 矩形情報 （Int）
     */
    void setItemRectSize(GameObject targetObject, int rectValue)
    {
        //行と列毎のオフセット
        float u = 0.5f;
        // The atlas is addressed in cells 1/16 of the texture wide and tall, counted from the
        // point (0.5, 0.5).
        float v = 0.5f;

        //サイズに関連する変数
        float uw = 0.0625f;
        float vw = 0.0625f;

        //一時変数
        float uc = 0;
        float vc = 0;

        //画面毎にUVを調査
        if (7 < rectValue)
        {
            // Integer % and / pick column and row before conversion to float, eight cells per row;
            // for values 0–7 the else branch gives the same result. Example: rectValue 13 gives
            // column 5 and row 1, so u = 0.5 + 0.0625×5 = 0.8125 and v = 0.5625.
            uc = rectValue % 8;
            vc = rectValue / 8;
        }
        else
        {
            uc = rectValue;
            vc = 0;
        }

        u = 0.5f + (0.0625f * uc);
        v = 0.5f + (0.0625f * vc);

        

        CreateGameObject.changeSizeUV(targetObject, u, v, uw, vw);
    }

    /**
     * @brief 矩形情報を切り替える
     * @param targetObject ゲームオブジェクト
     * @param rectValue 矩形情報 （Int）
     */
    void setBoardRectSize(GameObject targetObject, int rectValue)
    {
        //行と列毎のオフセット
        float u = 0.71875f;
        // Board images sit stacked in one column at u = 0.71875, each 0.03125 tall; rectValue 2
        // gives v = 0.109375 + 0.0625 = 0.171875.
        float v = 0.109375f;

        //サイズに関連する変数
        float uw = 0.1484375f;
        float vw = 0.03125f;

        v = 0.109375f + (0.03125f * rectValue);

        CreateGameObject.changeSizeUV(targetObject, u, v, uw, vw);
    }

    //商品選択看板
    public void changeBoardTextur(int rectValue)
    {
        // Points the ・看板 sign at the strip chosen by rectValue through setBoardRectSize.
        GameObject boardObject = GameObject.Find("・看板");
        setBoardRectSize(boardObject, rectValue);
    }

    public void setSubMenuParam(int itemTypeValue, int itemTopValue, int itemNumValue, int pageNumValue)
    {
        // pageMax is itemNum divided by 4, rounded up: 10 items give (10 + 3) / 4 = 3 pages, 4
        // items give 1, and 0 items give 0.
        itemTop = itemTopValue;
        itemNum = itemNumValue;
        pageNum = pageNumValue;
        pageMax = (itemNum + 3) / 4;
    }

    //選択の前の初期化用関数 メインメニュー
    public void initMainMenuVisible()
    {
        // Returns each of the five category buttons to its normal graphic and hides its pressed
        // one; state 1 calls this before the products enter.
        GameObject rWChoice = GameObject.Find("・原木:有効");
        GameObject rWSelect = GameObject.Find("・原木:選択");
        rWChoice.renderer.enabled = true;
        rWSelect.renderer.enabled = false;
        GameObject humChoice = GameObject.Find("・加湿器:有効");
        GameObject humSelect = GameObject.Find("・加湿器:選択");
        humChoice.renderer.enabled = true;
        humSelect.renderer.enabled = false;
        GameObject htrChoice = GameObject.Find("・保温器:有効");
        GameObject htrSelect = GameObject.Find("・保温器:選択");
        htrChoice.renderer.enabled = true;
        htrSelect.renderer.enabled = false;
        GameObject ltpChoice = GameObject.Find("・照明器:有効");
        GameObject ltpSelect = GameObject.Find("・照明器:選択");
        ltpChoice.renderer.enabled = true;
        ltpSelect.renderer.enabled = false;
        GameObject ctmChoice = GameObject.Find("・消耗品:有効");
        GameObject ctmSelect = GameObject.Find("・消耗品:選択");
        ctmChoice.renderer.enabled = true;
        ctmSelect.renderer.enabled = false;
    }

    //戻るボタン
    public void initBackButtonVisible()
    {
        // Returns the back button to its normal graphic; state 242 calls this as the top menu
        // comes back.
        GameObject backChoiceButton = GameObject.Find("・戻る:有効");
        GameObject backSelectButton = GameObject.Find("・戻る:選択");
        backChoiceButton.renderer.enabled = true;
        backSelectButton.renderer.enabled = false;
    }

    //矢印ボタン
    public void initArrowVisible()
    {
        // Returns both arrows to their normal graphics after a page turn in state 21 or 25.
        GameObject leftButton = GameObject.Find("・←:有効");
        GameObject leftButton2 = GameObject.Find("・←:選択");
        GameObject rightButton = GameObject.Find("・→:有効");
        GameObject rightButton2 = GameObject.Find("・→:選択");
        leftButton.renderer.enabled = true;
        leftButton2.renderer.enabled = false;
        rightButton.renderer.enabled = true;
        rightButton2.renderer.enabled = false;
    }

    public void leftPageNum()
    {
        // Steps back one page, wrapping from page 0 to the last one: with pageMax 3, page 0
        // becomes 2.
        if (0 < pageNum)
        {
            pageNum --;
        }
        else
        {
            pageNum = pageMax - 1;
        }
    }

    public void rightPageNum()
    {
        // Steps forward one page, wrapping from the last page to 0: with pageMax 3, page 2 becomes
        // 0.
        if (pageNum < pageMax - 1)
        {
            pageNum ++;
        }
        else
        {
            pageNum = 0;
        }
    }

    private void numericDisplayUpdata()
    {
        // Price and page digits are positioned from the submenu's current x, so they track it
        // while it moves.
        Vector3 posSubMenu = GameObject.Find("※サブメニュー").transform.position;
        float posX = posSubMenu.x;
        // Clears every digit first, so each frame shows only what the enabled flags below add.
        PMNumberManager.getInstance().removeAll();
        if(npDispFlg == true)
        {
            // Same reversed-digit layout as in Awake, here at (-47, -152) with 20-unit steps and
            // scale 0.9.
            int num = gameData.money;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("D_" + charaList[i], new Vector2(-47 - (i * 20), -152), 0, 0.9f);
            }
        }
		// Price digits step 9 units left per digit, and the slots form a 2×2 grid: columns at
		// posX+14 and posX+110, rows at y = 43 and y = -65. With posX 224, a price of 2000 puts
		// its ones digit at 238 and its leading 2 at 211.
		if(itemOneFLg == true)
        {
            int num = itemOnePrice;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("A_" + charaList[i], new Vector2(posX - (i * 9) + 14, 43), 0, 0.8f);
            }
		}
		if(itemTwoFlg == true)
        {
            int num = itemTwoPrice;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("A_" + charaList[i], new Vector2(posX - (i * 9) + 110, 43), 0, 0.8f);
            }
		}
		if(itemThrFlg == true)
        {
            int num = itemThrPrice;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("A_" + charaList[i], new Vector2(posX - (i * 9) + 14, -65), 0, 0.8f);
            }
		}
		if(itemFourFlg == true)
        {
            int num = itemFourPrice;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("A_" + charaList[i], new Vector2(posX - (i * 9) + 110, -65), 0, 0.8f);
            }
		}
		if(gradeDispFlg == true)
        {
            // The grade is shown one higher than gameData.grade() returns, with digits stepping 16
            // units left from x = 150.
            int num = gameData.grade() + 1;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("D_" + charaList[i], new Vector2(150 - (i * 16), -152), 0, 0.9f);
            }
		}
		if(pageNumFlg == true)
        {
            // The page is shown as pageNum + 1, so the first page reads 1. Its x has no per-digit
            // term, so each digit is placed at posX+37, 160.
            int num = pageNum + 1;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("B_" + charaList[i], new Vector2(posX + 37, 160), 0, 0.9f);
            }
		}
		if(pageMaxFlag == true)
        {
            // The page count is drawn beside it with the C_ prefix, at posX+61, 149.
            int num = pageMax;
            char[] charaList = num.ToString().ToCharArray();
            System.Array.Reverse(charaList);
            for (int i = 0; i < charaList.Length; i++)
            {
                PMNumberManager.getInstance().add("C_" + charaList[i], new Vector2(posX + 61, 149), 0, 0.8f);
            }
		}

        // Advances the number layer by this frame's elapsed time once it has been rebuilt.
        PMNumberManager.getInstance().update(Time.deltaTime);
    }

    //定義：setIndexedMotions(制御番号,モーション名)
    private void setIndexedMotions(int id, string name)
    {
        // Binds a slot to a motion name and leaves it idle (status 0) until setIndexedMotionNo
        // starts it.
        smw[id].id = id;
        smw[id].name = name;
        smw[id].status = 0;
    }
    //定義：モーションを開始する。（モーション中なら一旦停止）setIndexedMotionNo(制御番号)
    private void setIndexedMotionNo(int id)
    {
        // A motion still playing (status 2) has its timer removed first, so it restarts from the
        // beginning. Status 1 is then handled by sMControlUpdate at the top of the next Update.
        if(2 == smw[id].status )
        {
            MotionModel motion = sceneWork.searchMotionItems(motionItems,smw[id].name);
            sceneWork.removeMotionTimer(motion);
        }
        smw[id].status = 1;
    }
    //定義：モーションの状態を取得。
    int getIndexedMotionNoStatus(int id)
    {
        // Returns the raw 0–3 status of a slot.
        return smw[id].status;
    }

    private bool getIndexedMotionEnd(int id)
    {
        // True only after sMControlUpdate has seen the motion reach its last frame and stopped it.
        if (3 == smw[id].status)
        {
            return true;
        }
        return false;
    }


    //定義：スプライト制御
    private void sMControlUpdate()
    {
        // Advances each registered slot by at most one status step per call. Status 1 finds the
        // motion by name, starts its timer unless the first value's movedFlg is already set,
        // rewinds that value to frame 0 and moves to 2. Status 2 waits until framePosition reaches
        // maxPositon, then removes the timer and moves to 3, where the slot stays until it is
        // started again.
        for (int i = 0; i < 4; i ++)
        {
            if (smw[i].id != -1) //エラーチェック
            {
                MotionModel motion;
                MotionValue mv;
                switch (smw[i].status)
                {
                    case 0: //何もせず待機
                        break;
                    case 1: //初期化
                        motion = sceneWork.searchMotionItems(motionItems,smw[i].name); //motionItemsからモーションを検出
                        // Only the first entry of m_ValueArray is checked, and it serves as the
                        // timing reference for the whole motion.
                        mv = motion.m_ValueArray[0]; //一つ目のモーションを取り出し
                        if (!mv.movedFlg) //一回のみ生成
                        {
                            sceneWork.setMotionTimer(motion); //モーション起動
                        }
						mv.framePosition = 0; //位置初期化
                        smw[i].status ++;
                        break;
                    case 2: //モーション中
                        motion = sceneWork.searchMotionItems(motionItems,smw[i].name); //motionItemsからモーションを検出
                        mv = motion.m_ValueArray[0]; //一つ目のモーションを取り出し
						if (mv.maxPositon <= mv.framePosition) //最大位置
                        {
                            sceneWork.removeMotionTimer(motion); //モーション停止
                            smw[i].status ++;
                        }
                        break;
					case 3:
						break;
                }
            }
        }
    }
}
