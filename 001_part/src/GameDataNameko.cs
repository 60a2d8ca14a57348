/*
 * Keeps the state of one nameko slot, such as its type, image variant, counters, dates and scene
 * object, plus static tables that map each type to a name, a price and a pair of mesh entries. The
 * constructor runs init, which takes the node list from the Scene_mode00 component on the main
 * camera, parses the nameko layout XML into sprite sizes and motion models, and builds this
 * instance's motion list. setGameObjectIntoSelf captures the slot object and its position, the
 * bind methods texture the node named after index, and the motion methods retarget and time named
 * motions. dead returns the slot to type 0, which the bind methods skip.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class GameDataNameko {

	/// <summary>
	/// Object returned by the last CreateGameObject texture call in bindGameObject or
	/// bindGameObjectIdol; bindGameObjectIdol also enables its renderer.
	/// </summary>
	private GameObject myObject;
	
	/// <summary>
	/// Helper created once in init and reused by the motion methods; init registers motion controls
	/// through it before the per-instance motion list is built.
	/// </summary>
	private SceneWorkUtil sceneWork;
	
	/// <summary>
	/// Runs init immediately, so a new instance has already parsed the layout XML and built its
	/// motions. The scene must contain an object named "Main Camera", because init calls
	/// GetComponent on the result of GameObject.Find without a null check.
	/// </summary>
	public GameDataNameko() {
		init() ;
	}

	/// <summary>
	/// Name and price for one type; NAMEKO_DATA is indexed by the type value, which price,
	/// nameWithType and priceWithType read.
	/// </summary>
	public struct NamekoData {
		
		public string name;
		
		public int price;
		
		public NamekoData( string name , int price ) {
			this.name = name ;
			this.price = price ;
		}
	}
	
	/// <summary>
	/// Lookup by type with 55 entries, so valid types run from 0 to 54 and any other value throws
	/// IndexOutOfRangeException in the price and name lookups. Entry 0 has price 0 and is the
	/// empty-slot type that the bind methods skip and that dead resets to. Prices are not unique,
	/// for example two entries at 410 and two at 1500.
	/// </summary>
	public static NamekoData[] NAMEKO_DATA = new NamekoData[] {
		new NamekoData( "none" , 0 ) ,
		new NamekoData( "なめこ" , 6 ) ,
		new NamekoData( "枯れなめこ" , 0 ) ,
		new NamekoData( "白なめこ" , 20 ) ,
		new NamekoData( "オニなめこ" , 35 ) ,
		new NamekoData( "長なめこ" , 40 ) ,
		new NamekoData( "双子なめこ" , 50 ) ,
		new NamekoData( "ななめこ" , 77 ) ,
		new NamekoData( "岩なめこ" , 80 ) ,
		new NamekoData( "トゲなめこ" , 100 ) ,
		new NamekoData( "なめこモドキ" , 110 ) ,
		new NamekoData( "緑黄色なめこ" , 120 ) , 
		new NamekoData( "ニガクリタケ" , 66 ) ,
		new NamekoData( "傘ナシなめこ" , 150 ) , 
		new NamekoData( "マッスルなめこ" , 160 ) , 
		new NamekoData( "激辛なめこ" , 200 ) ,
		new NamekoData( "おでんなめこ" , 210 ) ,
		new NamekoData( "三つ子なめこ" , 300 ) ,
		new NamekoData( "天使なめこ" , 410 ) ,
		new NamekoData( "おおなめこ" , 410 ) ,
		new NamekoData( "なめこ？" , 110 ),
		new NamekoData( "群生なめこ" , 500 ) ,
		new NamekoData( "ドクアジロガサ" , 666 ) , 
		new NamekoData( "黄金なめこ" , 10000 ) ,
		new NamekoData( "なめこのコシカケ" , 706 ) ,
		new NamekoData( "山岳なめこ" , 710 ) ,
		new NamekoData( "ワルなめこ" , 800 ) , 
		new NamekoData( "ねこなめこ" , 850 ) ,
		new NamekoData( "原始なめこ" , 1000 ) ,
		new NamekoData( "将軍なめこ" , 1250 ) ,
		new NamekoData( "王様なめこ" , 1500 ) ,
		new NamekoData( "おばけ白なめこ" , 40 ) , 
		new NamekoData( "エリンギ" , 168 ) , 
		new NamekoData( "ダンボールなめこ" , 777 ) ,
		new NamekoData( "つちのこなめこ" , 1200 ) , 
		new NamekoData( "迷彩なめこ" , 1500 ) ,
		new NamekoData( "なめリョーシカ" , 2000 ) ,
		new NamekoData( "イチゴなめこ" , 398 ) ,
		new NamekoData( "チョコなめこ" , 98 ) ,
		new NamekoData( "バナナめこ" , 100 ) ,
		new NamekoData( "焼きなめこ" , 6 ) ,
		new NamekoData( "関西風なめこ" , 50 ),
		new NamekoData( "なめこの盛り合わせ" , 3000 ),
		new NamekoData( "いかなめこ" , 198 ),
		new NamekoData( "なめギンチャク" ,  500 ),
		new NamekoData( "ペンギンなめこ" , 1200 ),
		new NamekoData( "深海なめこ" , 498 ),
		new NamekoData( "なめこんぶ" , 198 ),
		new NamekoData( "ヴィーナスなめこ" , 2500 ),
		new NamekoData( "レインボーなめこ" , 700 ),
		new NamekoData( "力士なめこ" , 160 ),
		new NamekoData( "大天使なめこ" , 810 ),
		new NamekoData( "ロボなめこ" , 610 ),
		new NamekoData( "宇宙なめこ" , 901 ),
		new NamekoData( "師匠なめこ" , 6 ),
	};
	
	/// <summary>
	/// Pairs two MeshData values for one type: type_free returns the first and type_plant returns
	/// the second.
	/// </summary>
	public struct FunghiImgData {
		
		public NamekoMeshManager.MeshData type_free;
		   
		public NamekoMeshManager.MeshData type_plant;
		
		public FunghiImgData( NamekoMeshManager.MeshData type_free , NamekoMeshManager.MeshData type_plant ) {
			this.type_free = type_free ;
			this.type_plant = type_plant ;
		}
	}
	
	/// <summary>
	/// 57 entries indexed by type through type_free and type_plant. Within each entry, the plant
	/// value matches the free value except that the fourth and fifth constructor arguments are 0.25
	/// lower. From one entry to the next, the second and third arguments grow by 0.0625; after
	/// every 16 entries they restart at 0 while the fourth and fifth drop by 0.0625.
	/// </summary>
	public static FunghiImgData[] FUNGHI_IMG_DATA = new FunghiImgData[] {
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.5625f,0.625f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.5625f,0.625f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.625f,0.6875f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.625f,0.6875f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.6875f,0.75f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.6875f,0.75f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.75f,0.8125f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.75f,0.8125f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.8125f,0.875f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.8125f,0.875f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.875f,0.9375f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.875f,0.9375f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.9375f,1f,0.9375f,1f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.9375f,1f,0.6875f,0.75f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.5625f,0.625f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.5625f,0.625f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.625f,0.6875f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.625f,0.6875f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.6875f,0.75f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.6875f,0.75f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.75f,0.8125f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.75f,0.8125f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.8125f,0.875f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.8125f,0.875f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.875f,0.9375f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.875f,0.9375f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.9375f,1f,0.875f,0.9375f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.9375f,1f,0.625f,0.6875f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.8125f,0.875f,32,58,64,64) ,new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.5625f,0.625f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.5625f,0.625f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.625f,0.6875f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.625f,0.6875f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.6875f,0.75f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.6875f,0.75f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.75f,0.8125f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.75f,0.8125f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.8125f,0.875f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.8125f,0.875f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.875f,0.9375f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.875f,0.9375f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.9375f,1f,0.8125f,0.875f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.9375f,1f,0.5625f,0.625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.0f,0.0625f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.0625f,0.125f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.125f,0.1875f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.1875f,0.25f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.25f,0.3125f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.3125f,0.375f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.375f,0.4375f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.4375f,0.5f,0.5f,0.5625f,32,58,64,64)),
		new FunghiImgData( new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.75f,0.8125f,32,58,64,64),new NamekoMeshManager.MeshData(0,0.5f,0.5625f,0.5f,0.5625f,32,58,64,64))
	} ;
	
	/// <summary>
	/// Slot number; getBindGameObjectName turns it into the scene object name, so index 0 maps to
	/// "※なめこ_01".
	/// </summary>
	public int index { get; set; }

	/// <summary>
	/// Image variant. It only matters for type 1, where imagePathWithType maps 0 to 3 onto the
	/// suffixes a to d and imageNum returns it unchanged.
	/// </summary>
	public int image { get; set; }
	
	/// <summary>
	/// Index into NAMEKO_DATA and FUNGHI_IMG_DATA, with 0 marking an empty slot. Assigning it
	/// directly skips the cgnum update and texture swap that setType performs.
	/// </summary>
	public int type { get; set; }

	/// <summary>
	/// mode, count, restart, cgid, sort and draw are plain stored values here; dead zeroes mode and
	/// count and clears draw.
	/// </summary>
	public int mode { get; set; }

	public int count { get; set; }

	public bool restart { get; set; }
	
	public int cgid { get; set; }

	/// <summary>
	/// Set from imageNum by setType and bindGameObject, but not by bindGameObjectIdol.
	/// </summary>
	public int cgnum { get; set; }

	public float sort { get; set; }

	public bool draw { get; set; }

	public GameObject self { get; set; }

	/// <summary>
	/// init sets both dates to DateTime.Now; compareByBornData reads bornDate.
	/// </summary>
	public System.DateTime bornDate { get; set; }

	public System.DateTime deadDate { get; set; }
	
	
	
	/// <summary>
	/// Layout data from the XML parse in init, read as spriteModel["なめこ"]["本体"] to fill size and
	/// rectAngle.
	/// </summary>
	private Hashtable spriteModel { get; set; }
	
	/// <summary>
	/// This instance's MotionModel list, built in init. Each motion method searches it by name and
	/// immediately reads element 0 of the result's m_ValueArray.
	/// </summary>
	public ArrayList namekoMotionItems { get; set; }
	
	
	
	/// <summary>
	/// Node last looked up by setType or a bind method; namekoHarvest, namekoIdol and namekoGrow
	/// use a local of the same name instead.
	/// </summary>
	private NodeObject nodeObject { get; set; }
	
	/// <summary>
	/// Node list taken from Scene_mode00 in init, or null when the main camera has no such
	/// component.
	/// </summary>
	public ArrayList nodeObjectArray { get; set; }
	
	
	/// <summary>
	/// The bind methods read it as size[0] to size[3]. init fills it only when the layout has a
	/// "本体" entry; otherwise it stays null.
	/// </summary>
	public float[] size { get; set; }
	
	/// <summary>
	/// Read as rectAngle[0] to rectAngle[3], but passed to the texture calls in the order [2], [3],
	/// then [0], [1].
	/// </summary>
	public float[] rectAngle { get; set; }
	
	/// <summary>
	/// Position of the slot object captured by setGameObjectIntoSelf; namekoGrow and dead move self
	/// back to it.
	/// </summary>
	public Vector3 translation { get; set; }
	
	public bool soundFlg { get; set; }
	
	
	
	
	
	
	/// <summary>
	/// Changes the type and recomputes cgnum, returning early when the value is unchanged so the
	/// texture work does not repeat. The texture is swapped only when the main camera carries a
	/// Scene_mode00 component; otherwise only type and cgnum change.
	/// </summary>
	public void setType( int value ) {
		if( type == value ) {
			return ;
		}
		type = value ;
		cgnum = imageNum( type , image ) ;
		if( null !=  GameObject.Find("Main Camera").GetComponent<Scene_mode00>() ) {
			objectName = getBindGameObjectName( index ) ;
			nodeObject = ArrayUtil.getNodeObject( nodeObjectArray , objectName ) ;
			string fileName = imagePathWithType ( type , image ) ;
			CreateGameObject.changeTextur( nodeObject.self , fileName ) ;
		}
	}
	
	
	/// <summary>
	/// Price of this instance's current type, the same lookup priceWithType makes for an arbitrary
	/// type.
	/// </summary>
	private int price() {
		return NAMEKO_DATA[ type ].price ;
	}
	
	
	/// <summary>
	/// Builds the scene object name from a zero-based index by adding 1, zero-padding to two digits
	/// only when the result is 1 to 9. Index 0 gives "※なめこ_01", 8 gives "※なめこ_09", 9 gives
	/// "※なめこ_10" and 99 gives "※なめこ_100"; index -1 gives "※なめこ_0" with no padding.
	/// </summary>
	public string getBindGameObjectName( int index ) {
		string bindName = "※なめこ_" ;
		int id = index + 1 ;
		if( id >= 1 && id <= 9 ) {
			bindName += 0 ;
			bindName += id ;
		} else {
			bindName += id ;
		}
		return bindName ;
	}
	
	/// <summary>
	/// Name of the node last bound; set by setType, bindGameObject and bindGameObjectIdol, and
	/// cleared in init.
	/// </summary>
	private string objectName = string.Empty;
	

	
	/// <summary>
	/// Builds the texture resource path under nameko/X/, where X is whatever
	/// LocalizeUtil.localizeSelectString returns, then passes the path through
	/// LocalizeUtil.localizeApp. Type 0 yields an empty string before that call.
	/// </summary>
	private static string imagePathWithType( int type , int image ) {
		string path = string.Empty ;
		string origin = string.Empty ;
		string addition = string.Empty ;
		origin = LocalizeUtil.localizeSelectString();
		origin = "nameko/" + origin + "/";
		// Type 1 alone has image variants: image 2 gives nameko01c, while an image outside 0 to 3
		// falls through to default and gives plain nameko01.
		if( type == 1 ) {
			int i = image ;
			switch( i ) {
			case 0 :
				addition = "a" ;
				break ;
			case 1 :
				addition = "b" ;
				break ;
			case 2 :
				addition = "c" ;
				break ;
			case 3 :
				addition = "d" ;
				break ;
			default :
				
				break ;
			}
			path = origin + "nameko0" + type + addition ;
		} else if( type == 0 ) {
			path = string.Empty ;
		} else if( type >= 1 && type <= 9 ) {
			path = origin + "nameko0" + type ;
		} else {
			path = origin + "nameko" + type ;
		}
		path = LocalizeUtil.localizeApp( path );
		
		return path ;
	}
	
	/// <summary>
	/// Derives cgnum. Type 1 returns the image variant, and every other type returns type + 2, so
	/// type 2 gives 4 and type 30 gives 32. For types above 1 this lands above the 0 to 3 range of
	/// type 1 images.
	/// </summary>
	private static int imageNum( int type , int image ) {
		int num ;
		if( type == 1 ) {
			num = image ;
		} else {
			num = type + 2 ;
		}
		return num ;
	}
	
	/// <summary>
	/// Both this and priceWithType throw for a type outside the 0 to 54 range of NAMEKO_DATA.
	/// </summary>
	private static string nameWithType( int type ) {
		return NAMEKO_DATA[ type ].name ;
	}
	
	private static int priceWithType( int type ) {
		return NAMEKO_DATA[ type ].price ;
	}
	
	/// <summary>
	/// Uses the argument, not this instance's type; the 57 entries allow indices 0 to 56.
	/// </summary>
	public NamekoMeshManager.MeshData type_free( int type ) {
		
		return FUNGHI_IMG_DATA[type].type_free;
		
	}
	
	/// <summary>
	/// Plant counterpart of type_free, with the same index range.
	/// </summary>
	public NamekoMeshManager.MeshData type_plant( int type ) {
		
		return FUNGHI_IMG_DATA[type].type_plant;
		
	}
	
	
	/// <summary>
	/// Builds all per-instance state, so it must run before any motion or bind method. The order
	/// matters: the node list is fetched first because createMotionControl receives it, the XML is
	/// parsed before spriteModel is read, and the motion list is filled before the idle motion is
	/// searched in it.
	/// </summary>
	private void init() {
		sceneWork = new SceneWorkUtil();
		soundFlg = false ;
		namekoMotionItems = new ArrayList();
		
		objectName = string.Empty ;
		bornDate = System.DateTime.Now ;
		deadDate = System.DateTime.Now ;
		
		GameObject gameObject;
		Scene_mode00 sceneManager;
		gameObject = GameObject.Find( "Main Camera" );
		sceneManager = gameObject.GetComponent<Scene_mode00>();
		
		// Without Scene_mode00 the node list is null, and later node lookups receive null.
		if ( sceneManager != null ) {
			nodeObjectArray = sceneManager.nodeObjectArray ;
		} else {
			nodeObjectArray = null ;
		}
		
		// Parses nameko/layout_nameko and splits it into spriteModel; splitLayoutModel receives
		// the folder as well as the parsed root.
		string folder = "nameko/";
		string fileName = "layout_nameko";
		ReadProcessXml readProcessXml = new ReadProcessXml(  );
		XmlElement xmlElement = readProcessXml.parseXml( folder + fileName );
		spriteModel = new Hashtable();
		readProcessXml.splitLayoutModel( folder , spriteModel , xmlElement );
		
		
		// Motion controls are created for each parsed motion against the node list before the
		// instance list below is built.
		foreach (MotionModel model in readProcessXml.motionItems) {
			sceneWork.createMotionControl( model , nodeObjectArray );
		}
		
		// Each parsed motion is rewrapped in a new MotionModel carrying its name, joint array and
		// value array, and added to this instance's own search list.
		foreach (MotionModel model in readProcessXml.motionItems) {
			MotionModel newModel = new MotionModel();
			newModel.modelName = model.modelName ;
			newModel.m_JointArray = model.m_JointArray ;
			newModel.m_ValueArray = model.m_ValueArray ;
			namekoMotionItems.Add( newModel );
		}
		// Runs once; do-while(false) only groups the steps. A missing "なめこ" key makes the outer
		// cast null, so the inner lookup throws NullReferenceException. A missing "本体" key only
		// leaves size and rectAngle unset.
		do {
			Hashtable nameko = (Hashtable)( (Hashtable)spriteModel[ "なめこ" ] )[ "本体" ] ;
			if( nameko != null ) {
				size = (float[])nameko[ "size" ] ;
				rectAngle = (float[])nameko[ "rectangle" ] ;
			}
			// Assigns the idle motion's first value a random start frame between minPositon and
			// maxPositon, both truncated to int first; for example, 3.9 and 12.2 become 3 and 12.
			MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , "アイドル" );
			MotionValue motionValue = model.m_ValueArray[0];
			motionValue.framePosition = MathUtil.generateRandumInt( (int)motionValue.minPositon , (int)motionValue.maxPositon ) ;
		} while( false );
	}
	
	
	
	
	/// <summary>
	/// Re-runs init, so layout parsing and motion creation happen again. It then assigns type
	/// directly, bypassing setType, so cgnum and the texture are not refreshed, and returns the
	/// same instance.
	/// </summary>
	private GameDataNameko initWithType( int typeVal ) {
		init() ;
		if( this != null ) {
			type = typeVal ;
		}
		return this ;
	}
	
	/// <summary>
	/// Skips type 0, finds the node named from index, builds the path and cgnum, then calls
	/// createTexturAgain with the rectangle and size values read in init. size and rectAngle must
	/// each hold at least four elements.
	/// </summary>
	public void bindGameObject() {
		if( type == 0 ) {
			return ;
		}
		objectName = getBindGameObjectName( index ) ;
		
		nodeObject = ArrayUtil.getNodeObject( nodeObjectArray , objectName ) ;
		
		string fileName = imagePathWithType ( type , image ) ;
		cgnum = imageNum ( type , image ) ;
		myObject = CreateGameObject.createTexturAgain( nodeObject.self , fileName , true , rectAngle[2] , rectAngle[3] , 0.0f , rectAngle[0] , rectAngle[1] , size[0] , size[1] , size[2] , size[3] ) ;
	}
	
	/// <summary>
	/// Works like bindGameObject, but calls createTextur when the scene object's material has no
	/// main texture yet and createTexturAgain otherwise. It then starts the idle motion timer and
	/// enables the renderer, and does not update cgnum.
	/// </summary>
	public void bindGameObjectIdol() {
		RaLogUtil.debugLog( Time.time + "  namekoIndex : " + index + "   Type  :  " + type ) ;
		if( type == 0 ) {
			return ;
		}
		objectName = getBindGameObjectName( index ) ;
		
		nodeObject = ArrayUtil.getNodeObject( nodeObjectArray , objectName ) ;
		
		string fileName = imagePathWithType ( type , image ) ;
		RaLogUtil.debugLog( Time.time + "  objectName : " + objectName + "   fileName  :  " + fileName ) ;
		RaLogUtil.debugLog( Time.time + "  GameObject.Find( objectName ).renderer.material.mainTexture : " + GameObject.Find( objectName ).renderer.material.mainTexture ) ;
		
		// GameObject.Find looks up objectName again here, as it did in the log line above.
		if( null == GameObject.Find( objectName ).renderer.material.mainTexture ) {
			
			myObject = CreateGameObject.createTextur( nodeObject.self , fileName , true , rectAngle[2] , rectAngle[3] , 0.0f , rectAngle[0] , rectAngle[1] , size[0] , size[1] , size[2] , size[3] ) ;
		} else {
			myObject = CreateGameObject.createTexturAgain( nodeObject.self , fileName , true , rectAngle[2] , rectAngle[3] , 0.0f , rectAngle[0] , rectAngle[1] , size[0] , size[1] , size[2] , size[3] ) ;
		}
		// A fresh SceneWorkUtil starts the idle timer instead of the shared sceneWork, and its
		// reference is dropped right after.
		SceneWorkUtil util = new SceneWorkUtil();
		MotionModel model = util.searchMotionItems( namekoMotionItems , "アイドル" );
		util.setMotionTimer( model );
		util = null ;
		myObject.renderer.enabled = true ;
	}
	
	private void idolAnime() {
		
	}
	
	/// <summary>
	/// With resetFlg true, rewinds the idle motion's first value to frame 0; with false, it looks
	/// the motion up and changes nothing.
	/// </summary>
	public void setIdolMotion( bool resetFlg ) {
		SceneWorkUtil util = new SceneWorkUtil();
		MotionModel model = util.searchMotionItems( namekoMotionItems , "アイドル" );
		if( resetFlg ) {
			MotionValue motionValue = model.m_ValueArray[0] ;
			motionValue.framePosition = 0.0f ;
		}
		
	}
	
	/// <summary>
	/// Must run before namekoGrow and dead, which move self. It finds the slot object by its
	/// index-derived name, adds a MeshFilter and records the current position as translation. A
	/// missing object leaves go null, so AddComponent throws.
	/// </summary>
	public void setGameObjectIntoSelf() {
		string name = getBindGameObjectName( index );
		GameObject go = GameObject.Find( name );
		go.AddComponent( typeof( MeshFilter ) );
		translation = go.transform.position ;
		self = go;
	}
	
	/// <summary>
	/// Starts the "収穫" motion only while its first value's movedFlg is false, pointing each
	/// MotionControl in moveMotions at this slot's node before the timer starts.
	/// removeNamekoHarvest is the stop side and acts only while movedFlg is true.
	/// </summary>
	public void namekoHarvest() {
		string name = getBindGameObjectName( index ) ;
		NodeObject nodeObject = ArrayUtil.getNodeObject( nodeObjectArray , name );
		MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , "収穫" );
		MotionValue motionValue = model.m_ValueArray[0];
		RaLogUtil.debugLog( "mv.movedFlg   :  " + motionValue.movedFlg ) ;
		if( ! motionValue.movedFlg ) {
			foreach (MotionControl motionControl in motionValue.moveMotions) {
				motionControl.setTarget( nodeObject );
			}
			sceneWork.setMotionTimer( model );
		}
	}
	
	public void removeNamekoHarvest() {
		MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , "収穫" );
		MotionValue motionValue = model.m_ValueArray[0];
		if( motionValue.movedFlg ) {
			sceneWork.removeMotionTimer( model );
		}
	}
	
	/// <summary>
	/// Same retarget-and-start steps for "アイドル", but without a movedFlg check, so every call
	/// retargets the controls and sets the timer again.
	/// </summary>
	public void namekoIdol() {
		string name = getBindGameObjectName( index );
		RaLogUtil.debugLog( " +bindName :  " + name ) ;
		NodeObject nodeObject = ArrayUtil.getNodeObject( nodeObjectArray , name );
		MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , "アイドル" );
		MotionValue motionValue = model.m_ValueArray[0];
		foreach (MotionControl mc in motionValue.moveMotions) {
			mc.setTarget( nodeObject );
		}
		sceneWork.setMotionTimer( model );
	}
	
	/// <summary>
	/// Stops the idle timer only while movedFlg is true.
	/// </summary>
	public void removeIdolMotion() {
		MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , "アイドル" );
		MotionValue motionValue = model.m_ValueArray[0];
		if( motionValue.movedFlg ) {
			sceneWork.removeMotionTimer( model );
		}
	}
	
	/// <summary>
	/// Starts the "生える" motion under the same movedFlg guard as namekoHarvest, then always moves
	/// self back to translation, so setGameObjectIntoSelf must have run first.
	/// </summary>
	public void namekoGrow() {
		string name = getBindGameObjectName( index );
		NodeObject nodeObject = ArrayUtil.getNodeObject( nodeObjectArray , name );
		MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , "生える" );
		MotionValue motionValue = model.m_ValueArray[0];
		if( ! motionValue.movedFlg ) {
			foreach (MotionControl mc in motionValue.moveMotions) {
				mc.setTarget( nodeObject );
			}
			sceneWork.setMotionTimer( model );
		}
		self.transform.position = translation ;
	}
	
	/// <summary>
	/// Stop side of namekoGrow, also guarded by movedFlg.
	/// </summary>
	public void removeGrowMotion() {
		MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , "生える" );
		MotionValue motionValue = model.m_ValueArray[0];
		if( motionValue.movedFlg ) {
			sceneWork.removeMotionTimer( model );
		}
	}
	
	/// <summary>
	/// Returns the first MotionValue of the named motion from this instance's list.
	/// </summary>
	public MotionValue getMotionValueWithName( string motionName ) {
		MotionModel model = sceneWork.searchMotionItems( namekoMotionItems , motionName );
		MotionValue motionValue = model.m_ValueArray[0];
		return motionValue ;
	}
	
	private void initWithCoder() {
		
	}
	
	private void encodeWithCoder(  ) {
		
	}
	
	/// <summary>
	/// Clears the slot to the empty type 0, resets image, mode and count to 0, sets draw to false,
	/// and moves self back to translation. index, the dates, cgnum and any running motion timers
	/// are left as they were.
	/// </summary>
	public void dead() {
		type = 0 ;
		image = 0 ;
		mode = 0 ;
		count = 0 ;
		draw = false ;
		self.transform.position = translation ;
	}
	
	
	/// <summary>
	/// Returns the absolute time between the two birth dates. Duration drops the sign, so 10:00
	/// against 10:05 gives five minutes in either order, and the result cannot tell which item is
	/// older.
	/// </summary>
	private System.TimeSpan compareByBornData( GameDataNameko item ) {
		return ( bornDate - item.bornDate ).Duration() ;
	}
	
	
	
	
	
	
	
}
