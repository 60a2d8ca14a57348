/*
 * Runs the logo scene. Awake fits the camera and loads or creates save data. Start builds the logo
 * layout from XML under a transparent black overlay and fills the shared GameData caches. Update
 * fades that overlay to opaque and then switches to Scene_title. Update reads the overlay sprite
 * that Start creates, and Unity always runs Start before the first Update. The preloaded textures,
 * layout XML, parsed layout tables and localized string files are kept in GameData's caches, keyed
 * by their resource paths.
 */
using UnityEngine;
using System;
using System.Collections;

public class Scene_logo :  MonoBehaviour {
    /// <summary>
    /// Layout table parsed from logo/layout_logo in Start; it is null until then.
    /// </summary>
    public Hashtable spriteHt;

    //フェードインフラグ
    private bool fadeInFlg;
    //フェードアウトフラグ.過剰経過後 暗転処理が開始
    private bool fadeOutFlg;
    // 次シーンへ遷移可能
    private bool nextFlg;
    /// <summary>
    /// Builds the black overlay and the logo's GameObjects; its nodeObjectArray is copied out after
    /// they are created.
    /// </summary>
    private SceneWorkUtil sceneWork;

    /// <summary>
    /// Full-size black overlay whose material alpha goes from 0 (clear) to 1 (fully black) during
    /// the fade-out.
    /// </summary>
    private GameObject blackSprite;

    private GameData gameData;

    /// <summary>
    /// Root key of the layout table to build from; Start sets it to ロゴ.
    /// </summary>
    private string keyOne = string.Empty;

    /// <summary>
    /// Drives the fade; it is set to null once the overlay is opaque, so no further fade steps run.
    /// </summary>
    private EffectUtil effect;

    public ArrayList nodeObjectArray {
        get;
        set;
    }


    public ArrayList motionItems {
        get;
        set;
    }


    public ArrayList moveMotions {
        get;
        set;
    }

    //初期化
    void init() {

        // Resets the scene state. Awake calls this before any other setup, and Start later
        // replaces spriteHt, keyOne, blackSprite and effect with real values.
        sceneWork 				= new SceneWorkUtil();
        nodeObjectArray 		= new ArrayList();
        effect 					= new EffectUtil();
        moveMotions 			= new ArrayList();
        moveMotions 			= new ArrayList();
        spriteHt 				= null;
        keyOne 					= string.Empty;
        fadeOutFlg 				= false;
        fadeInFlg 				= true;
        nextFlg 				= false;
        blackSprite 			= null;
    }

    //Sceneの読み込みと同時に呼び出される最初のメソッド
    void Awake () {

        // The orthographic camera is fitted to a 256 by 512 app area, aligned at centre-middle,
        // before anything else is built.
        RaCameraOrthoUtil.InitParam param = new RaCameraOrthoUtil.InitParam();
        param.appWidth 	= 256;
        param.appHeight = 512;
        param.posAlign 	= RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_MIDDLE;

        RaCameraOrthoUtil.fitLogo( camera , param );

        //初期化処理
        init();

        gameData = GameData.getInstance();

        //データ初期化
        DataSave s = new DataSave ();

        // There are three cases: if SaveData1 exists it is loaded; if both files are missing a
        // fresh save is written; if only SaveData2 exists, nothing is loaded or saved here.
        if(FileIo.exists("SaveData1")){
            RaLogUtil.debugLog("SaveData1" + "ファイル　あり");
            s.load();
        }else{
            RaLogUtil.debugLog("SaveData1" + "ファイル　なし");

            if(FileIo.exists("SaveData2")){
                RaLogUtil.debugLog("SaveData2" + "ファイル　あり");
            }else{
                RaLogUtil.debugLog("SaveData2" + "ファイル　なし");
                s.save();
            }
        }

    }

    //Sceneの読み込み後に呼び出される
    void Start() {

        //黒フィルター生成 等倍サイズ
        blackSprite 	= sceneWork.createBlackSprite();

        //黒フィルター透明
        Color color 	= new Color(0,0,0,0);
        // Alpha 0 keeps the overlay invisible, so the logo shows until the fade-out raises the
        // alpha.
        blackSprite.renderer.material.color = color;

        //エフェクター初期化
        effect = new EffectUtil();

        // ハッシュテーブル解析
        spriteHt = sceneWork.autoXmlParser("logo/" , "layout_logo", false);

        //キーの値
        keyOne = "ロゴ";

        sceneWork.createGameObjectAuto( spriteHt  , keyOne , true );

        //ノード情報を保存
        nodeObjectArray = sceneWork.nodeObjectArray;

        //値を代入
        sceneWork.appliesHierarchy( nodeObjectArray);

        //黒背景の生成
        BackGroundTexture.createBackGroundTexture();

        CreateGameObject.changeShader( Shader.Find("UnlitTransparent/RGBA") , new string[]{ "ロゴBG" } );

        // Ads are stopped while the logo is on screen.
        AdMobActivity.stopAds();

        //ステージ毎の必要素材キャッシュ
        LoadTextureCache();

    }

    //Update()関数はフレーム更新時に得られ放題で毎回呼び出される
    void Update()
    {
        // fadeInFlg is cleared every frame, so the fade-out starts on time alone: on the first
        // frame where Time.time, in seconds since app start, exceeds 2.
        fadeInFlg = false;
        //経過時間が一定以上経ったらフェードアウトフラグをたてる
        if ( (Time.time > 2) && !fadeInFlg ) {
            fadeOutFlg = true;
        }

        // フェードイン完了したらフェードアウト開始
        if (fadeOutFlg) {
            //フェードアウト
            if( effect != null ){
                // Steps the overlay darker each frame with a 0.05 argument; once the fade ends
                // effect is null, so this call is skipped.
                effect.fadeInFixLateBlack( blackSprite , 0.05f );
            }

            // At alpha 1 the screen is fully black, so the fade stops and the scene change is
            // armed.
            if( blackSprite.renderer.material.color.a >= 1 ){
                //フェードアウト終了
                fadeOutFlg = false;

                // nextFlg stays true, so the load of Scene_title below is requested on this frame
                // and every later frame until the scene changes.
                nextFlg = true;

                effect = null;
            }

        }

        // フェードイン及びフェードアウト完了
        if( nextFlg ){
            //シーン遷移
            Application.LoadLevel("Scene_title");
        }

    }



    /// <summary>
    /// Relies on gameData, which is set in Awake, so it has to run after Awake, as it does from
    /// Start.
    /// </summary>
    private void LoadTextureCache () {

        String filePath = string.Empty;
        String fileName = string.Empty;
        Texture texture = null;
        TextAsset asset = null;

        for ( int i = 0; i < 4; i++) {
            filePath = LocalizeUtil.localizeSelectString();
            // With i from 0 to 3 this gives mode00/mode00_<suffix> through mode03/mode03_<suffix>,
            // where the suffix comes from LocalizeUtil.
            fileName = "mode0" + i + "/mode0" +i+"_"+ filePath ;
            texture = (Texture) Resources.Load(fileName, typeof(Texture));
            gameData.cacheTexture.addFix(fileName, texture);
        }

        // commonテクスチャキャッシュ
        fileName = "common/common_" + filePath ;

        // The common texture reuses the suffix left in filePath by the last loop pass.
        texture = (Texture) Resources.Load(fileName, typeof(Texture));
        gameData.cacheTexture.addFix(fileName, texture);
        // commonテクスチャキャッシュ　終わり

        if ( 0 >= gameData.moldStep ) {
            // A moldStep of 0 or less picks the a variant, otherwise b; woodType 0 gives
            // p_wood_01a or p_wood_01b.
            fileName = "mode00/plant/p_wood_0" + ( gameData.woodType + 1 )+"a";
        } else {
            fileName = "mode00/plant/p_wood_0" + (gameData.woodType + 1 )+"b";
        }
        // horo
            texture = (Texture) Resources.Load(fileName, typeof(Texture));
            gameData.cacheTexture.add(fileName, texture);

        if ( 13 != gameData.humiType ) {
            // humiType is offset by 4, so type 5 gives p_humidifier_02; type 13 gives 10, which
            // already has two digits, so the 0 prefix is dropped: p_humidifier_10.
            fileName = "mode00/plant/p_humidifier_0" + ( gameData.humiType - 4 + 1 ) ;
        } else {
            fileName = "mode00/plant/p_humidifier_" + ( gameData.humiType - 4 + 1 ) ;
        }
        // horo
        texture = (Texture) Resources.Load(fileName, typeof(Texture));
        gameData.cacheTexture.add(fileName, texture);

        if( 33 !=gameData.heatType){
            // Same scheme with an offset of 24: heatType 25 gives p_heater_02, and heatType 33
            // gives p_heater_10.
            fileName = "mode00/plant/p_heater_0" +( gameData.heatType - 24 + 1 );
        }else{
            fileName = "mode00/plant/p_heater_" +( gameData.heatType - 24 + 1 );
        }

        // horo
        texture = (Texture) Resources.Load(fileName, typeof(Texture));
        gameData.cacheTexture.add(fileName, texture);

        if( 23 != gameData.lightType){
            // Offset 14: lightType 15 gives p_light_02, and lightType 23 gives p_light_10.
            fileName = "mode00/plant/p_light_0" + ( gameData.lightType - 14 + 1 );
        }else{
            fileName = "mode00/plant/p_light_"  + ( gameData.lightType - 14 + 1 );
        }
        // horo
        texture = (Texture) Resources.Load(fileName, typeof(Texture));
        gameData.cacheTexture.add(fileName, texture);

        //テクスチャキャッシュ　ここまで

        //事前に取っておいたほうが良いと判断した　xmlデータキャッシュ
        // mode00
        String firstPath = "mode00/";
        String secondPath = null;
        Hashtable sh = null;
        ReadProcessXml reader = null;

        // Each mode's layout is read once as a TextAsset and cached in cacheXML, then parsed into
        // a fresh Hashtable that is cached in cacheHashtable under the same path key; mode01 and
        // mode02 repeat this.
        secondPath = LocalizeUtil.localizeApp("layout_mode00" ) ;

        reader = new ReadProcessXml();
        asset = reader.readXmlTextAsset(firstPath + secondPath);
        gameData.cacheXML.addFix(firstPath + secondPath, asset );

        // A new Hashtable for each mode keeps the three cached tables separate.
        sh = new Hashtable();
        reader.readlayoutModelTextAsset(asset, sh, firstPath);
        gameData.cacheHashtable.addFix(firstPath + secondPath, sh);

        sh = null;
        reader = null;

        // mode01
        firstPath = "mode01/";
        secondPath = LocalizeUtil.localizeApp("layout_mode01" ) ;

        sh = new Hashtable();
        reader = new ReadProcessXml();
        asset = reader.readXmlTextAsset(firstPath + secondPath);
        gameData.cacheXML.addFix(firstPath + secondPath, asset );

        reader.readlayoutModelTextAsset(asset, sh, firstPath);

        gameData.cacheHashtable.addFix(firstPath + secondPath, sh);

        sh = null;
        reader = null;

        // mode02
        firstPath = "mode02/";
        secondPath = LocalizeUtil.localizeApp("layout_mode02" ) ;

        sh = new Hashtable();
        reader = new ReadProcessXml();

        asset = reader.readXmlTextAsset(firstPath + secondPath);
        gameData.cacheXML.addFix(firstPath + secondPath, asset );

        reader.readlayoutModelTextAsset(asset, sh, firstPath);
        gameData.cacheHashtable.addFix(firstPath + secondPath, sh);

        sh = null;
        reader = null;
        //事前に取っておいたほうが良いと判断した　xmlデータキャッシュ　ここまで

        //事前に取っておいたほうが良いと判断した　Textデータキャッシュ
        String fileNameTemp = "string/ja/Localizable";
        // All four language files are cached regardless of the current locale.
        TextAsset textAssetTemp = (TextAsset)Resources.Load( fileNameTemp);
        gameData.cacheTextAsset.addFix( fileNameTemp, textAssetTemp );

        fileNameTemp = "string/it/Localizable";
        textAssetTemp = (TextAsset)Resources.Load( fileNameTemp);
        gameData.cacheTextAsset.addFix( fileNameTemp, textAssetTemp  );

        fileNameTemp = "string/fr/Localizable";
        textAssetTemp = (TextAsset)Resources.Load( fileNameTemp);
        gameData.cacheTextAsset.addFix( fileNameTemp, textAssetTemp  );

        fileNameTemp = "string/en/Localizable";
        textAssetTemp = (TextAsset)Resources.Load( fileNameTemp);
        gameData.cacheTextAsset.addFix( fileNameTemp, textAssetTemp  );

    }
}
