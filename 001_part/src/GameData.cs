/*
 * Holds all game state in one lazily created instance and advances it against wall-clock time.
 * secUpDate compares DateTime.Now with the stored timestamps and moves them forward by whole
 * intervals. Leftover fractions carry into the next call, and time spent away is caught up on the
 * next update. feeding moves goneDate, which decides whether an update grows nameko into empty
 * slots or spreads mold. Flag arrays gate shop items and the picture book, and DataSave reads and
 * writes these fields directly.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// ゲーム全体のデータ（シングルトン）。所持金、エサ、設備、消耗品、カビ、フラグ、なめこ枠を持つ。
/// 時間はすべて実時間（DateTime）で、secUpDate を呼ぶたびに進む。
/// </summary>
public class GameData {

	// 時間の定数（秒）
	public const int GROW_SECONDS = 3;		// エサがある間、この間隔で一つ生える
	public const int MOLD_SECONDS = 8;		// エサが切れている間、この間隔でカビが一つ
	public const int FEED_SECONDS = 60;		// エサ一回分
	public const int DRUG_SECONDS = 60;		// 栄養剤
	public const int KEEP_SECONDS = 60;		// 生命維持装置

	/// <summary>
	/// 生える種類は 1..NAMEKO_KINDS。絵の番号は type + 2 なので、絵の表に収まるところまで。
	/// </summary>
	public static readonly int NAMEKO_KINDS = Math.Min( GameDataNameko.NAMEKO_DATA.Length - 1 , GameDataNameko.FUNGHI_IMG_DATA.Length - 3 );

	private const int NAMEKO_SLOT_NUM = 27;
	private const int GAME_FLAG_NUM = 8;
	private const int ITEM_NUM = 39;
	private const int MOLD_NUM = 3;
	private const float MOLD_START = 0.01f;

	private static GameData instance = null;

	/// <summary>
	/// One shared generator for the choice of slot, picture and type.
	/// </summary>
	private static System.Random random = new System.Random();

	public static GameData getInstance() {
		if( instance == null ) {
			// Construction runs newGame, which reads Scene_mode01.S_itemTable and builds the
			// nameko slots.
			instance = new GameData();
		}
		return instance;
	}

	// キャッシュ
	public DataCache<Texture> cacheTexture { get; private set; }
	public DataCache<TextAsset> cacheXML { get; private set; }
	public DataCache<Hashtable> cacheHashtable { get; private set; }
	public DataCache<TextAsset> cacheTextAsset { get; private set; }

	public int money { get; private set; }

	// エサ
	public int feedType { get; internal set; }
	public DateTime feedDate { get; internal set; }
	public DateTime goneDate { get; internal set; }
	public DateTime thisDate { get; internal set; }

	// 設備（ショップのアイテム番号）
	public int woodType { get; set; }		// 0-3
	public int humiType { get; set; }		// 4-13
	public int heatType { get; set; }		// 24-33
	public int lightType { get; set; }		// 14-23

	// 消耗品（残り秒）
	public int drugType { get; set; }
	public int drugTime { get; set; }
	public int keepType { get; set; }
	public int keepTime { get; set; }

	public bool moldDialgFlg { get; set; }

	public ArrayList namekoItems { get; private set; }

	internal int[] gameFlag;
	internal int[] bornFlag;
	internal int[] cropFlag;
	internal int[] itemFlag;
	internal float[] moldItem;

	// 最後に生えた時間、最後にカビた時間、残り秒を最後に減らした時間
	internal DateTime growDate;
	internal DateTime moldDate;
	internal DateTime countDate;

	/// <summary>
	/// カビのある箇所の数。
	/// </summary>
	public int moldStep {
		get {
			int step = 0;
			// Each clean place is exactly 0, so the result ranges from 0 to the three places.
			foreach( float level in moldItem ) {
				if( level > 0.0f ) {
					step++;
				}
			}
			return step;
		}
	}

	private GameData() {
		cacheTexture = new DataCache<Texture>();
		cacheXML = new DataCache<TextAsset>();
		cacheHashtable = new DataCache<Hashtable>();
		cacheTextAsset = new DataCache<TextAsset>();

		newGame();
	}

	/// <summary>
	/// 新しいゲーム。最初の設備は購入済みで使用中、鍵なめこ 0 の品は販売中、他はロック。エサ無し。
	/// </summary>
	private void newGame() {
		DateTime now = DateTime.Now;

		money = 0;
		feedType = 0;
		feedDate = now;
		goneDate = now;
		thisDate = now;
		growDate = now;
		moldDate = now;
		countDate = now;

		woodType = 0;
		humiType = 4;
		heatType = 24;
		lightType = 14;

		drugType = 0;
		drugTime = 0;
		keepType = 0;
		keepTime = 0;

		moldItem = new float[ MOLD_NUM ];
		moldDialgFlg = false;

		gameFlag = new int[ GAME_FLAG_NUM ];
		bornFlag = new int[ GameDataNameko.NAMEKO_DATA.Length ];
		cropFlag = new int[ GameDataNameko.NAMEKO_DATA.Length ];

		itemFlag = new int[ ITEM_NUM ];
		// Items keyed to nameko 0 start on sale; the four starting devices are then set to 2
		// (purchased) even if the table marked them 1.
		foreach( Scene_mode01.ItemData data in Scene_mode01.S_itemTable ) {
			if( data.keyNameko == 0 ) {
				itemFlag[ data.itemIndex ] = 1;
			}
		}
		itemFlag[ woodType ] = 2;
		itemFlag[ humiType ] = 2;
		itemFlag[ heatType ] = 2;
		itemFlag[ lightType ] = 2;

		// なめこ枠（"Main Camera" と nameko/layout_nameko が要る）
		namekoItems = new ArrayList();
		for( int i = 0; i < NAMEKO_SLOT_NUM; i++ ) {
			GameDataNameko nameko = new GameDataNameko();
			nameko.index = i;
			namekoItems.Add( nameko );
		}
	}

	public void setMoney( int value ) {
		money = value;
	}

	/// <summary>
	/// 時間を進める。消耗品の残り秒を減らし、エサがあれば生やし、無ければカビさせる。
	/// </summary>
	public void secUpDate() {
		thisDate = DateTime.Now;

		// 消耗品　前回からの経過秒だけ減らす
		int sec = (int)( thisDate - countDate ).TotalSeconds;
		if( sec > 0 ) {
			countDate = countDate.AddSeconds( sec );
			drugTime = Math.Max( 0, drugTime - sec );
			keepTime = Math.Max( 0, keepTime - sec );
		}
		if( drugTime <= 0 ) {
			drugType = 0;
		}
		if( keepTime <= 0 ) {
			keepType = 0;
		}

		// エサがある間　GROW_SECONDS ごとに空き枠へ一つ
		long growTicks = GROW_SECONDS * TimeSpan.TicksPerSecond;
		// Growth time stops at goneDate; if the food ran out before growDate, growNum is negative
		// and nothing grows.
		DateTime growEnd = ( thisDate < goneDate ) ? thisDate : goneDate;
		// Example: growDate 0 s, goneDate 60 s and now 10 s give 10 / 3 = 3 births and a growDate
		// of 9 s, keeping 1 s toward the next birth.
		long growNum = ( growEnd - growDate ).Ticks / growTicks;
		if( growNum > 0 ) {
			growDate = growDate.AddTicks( growNum * growTicks );
			// Births per call are capped at the slot count, since extra births could not find an
			// empty slot.
			for( long i = 0; i < growNum && i < namekoItems.Count; i++ ) {
				bornNameko();
			}
		}

		// エサ切れ　MOLD_SECONDS ごとにきれいな所へカビ
		if( goneDate <= thisDate ) {
			// Mold counts from the moment the food ran out, not from an older mold time.
			if( moldDate < goneDate ) {
				moldDate = goneDate;
			}
			long moldTicks = MOLD_SECONDS * TimeSpan.TicksPerSecond;
			// Example: goneDate 60 s and now 85 s set moldDate to 60, give moldNum 25 / 8 = 3, and
			// move moldDate to 84.
			long moldNum = ( thisDate - moldDate ).Ticks / moldTicks;
			if( moldNum > 0 ) {
				moldDate = moldDate.AddTicks( moldNum * moldTicks );
				for( long i = 0; i < moldNum && i < moldItem.Length; i++ ) {
					spreadMold();
				}
			}
		}
	}

	/// <summary>
	/// 空いている枠（type 0）のどれかに新しいなめこ。空きが無ければ何もしない。
	/// </summary>
	private void bornNameko() {
		ArrayList emptyItems = new ArrayList();
		foreach( GameDataNameko nameko in namekoItems ) {
			if( nameko.type == 0 ) {
				emptyItems.Add( nameko );
			}
		}
		if( emptyItems.Count == 0 ) {
			return;
		}
		// The choice is random among empty slots only; image is 0 to 3 and type is 1 to
		// NAMEKO_KINDS, since Next excludes its upper bound.
		GameDataNameko item = (GameDataNameko)emptyItems[ random.Next( emptyItems.Count ) ];
		item.image = random.Next( 4 );
		item.mode = 0;
		item.bornDate = thisDate;
		item.setType( random.Next( 1, NAMEKO_KINDS + 1 ) );
	}

	private void spreadMold() {
		for( int i = 0; i < moldItem.Length; i++ ) {
			// Fills the first clean place in index order; when every place already has mold,
			// nothing changes.
			if( moldItem[ i ] == 0.0f ) {
				moldItem[ i ] = MOLD_START;
				return;
			}
		}
	}

	/// <summary>
	/// エサをやる。エサ切れからなら、生える時間もここから数える。
	/// </summary>
	public void feeding() {
		DateTime now = DateTime.Now;
		// Feeding while food remains keeps growDate, so partial progress still counts, and the new
		// end is now plus FEED_SECONDS rather than an extension of the old end.
		if( goneDate <= now ) {
			growDate = now;
		}
		feedDate = now;
		goneDate = now.AddSeconds( FEED_SECONDS );
	}

	public void clearMold() {
		for( int i = 0; i < moldItem.Length; i++ ) {
			moldItem[ i ] = 0.0f;
		}
	}

	public float moldItemAtIndex( int index ) {
		return moldItem[ index ];
	}

	public void setMoldItemIndex( int index , float value ) {
		moldItem[ index ] = value;
	}

	// ゲームフラグ　1 栽培の説明済み 2 ショップの説明済み 4 図鑑（1 新規 2 コンプ） 5 カビの説明済み
	public int gemeFlagAtIndex( int index ) {
		return gameFlag[ index ];
	}

	public void setGameFlagAtIndex( int index , int value ) {
		gameFlag[ index ] = value;
	}

	public int bornFlagAtIndex( int index ) {
		return bornFlag[ index ];
	}

	/// <summary>
	/// 初めて生まれた種類なら、図鑑に新規ありとし、その種類が鍵の品を販売中にする。
	/// </summary>
	public void setBornFlagAtIndex( int index , int value ) {
		// Only the first change from 0 to 1 unlocks items; items already on sale or purchased are
		// not set back to 1.
		if( value == 1 && bornFlag[ index ] == 0 ) {
			setGameFlagAtIndex( 4, 1 );
			foreach( Scene_mode01.ItemData data in Scene_mode01.S_itemTable ) {
				if( data.keyNameko == index && itemFlag[ data.itemIndex ] == 0 ) {
					itemFlag[ data.itemIndex ] = 1;
				}
			}
		}
		bornFlag[ index ] = value;
	}

	public void incCropFlagAtIndex( int index ) {
		cropFlag[ index ]++;
	}

	// アイテムフラグ　0 ロック 1 販売中 2 購入済み
	public int itemFlagAtIndex( int index ) {
		return itemFlag[ index ];
	}

	public void setItemFlagAtIndex( int index , int value ) {
		itemFlag[ index ] = value;
	}

	/// <summary>
	/// 加湿器、保温器、照明器のいちばん低い段階（0-9）。
	/// </summary>
	public int grade() {
		// Example: humi 7, heat 30 and light 15 give min(3, 6, 1) = 1.
		return Math.Min( humiType - 4, Math.Min( heatType - 24, lightType - 14 ) );
	}

	/// <summary>
	/// 全種類が生まれ、設備（0-33）を全部購入済み。
	/// </summary>
	public bool isFillComplete() {
		// Starts at 1 because type 0 marks an empty slot; items 34 to 38 are not required.
		for( int i = 1; i <= NAMEKO_KINDS; i++ ) {
			if( bornFlag[ i ] == 0 ) {
				return false;
			}
		}
		for( int i = 0; i < 34; i++ ) {
			if( itemFlag[ i ] != 2 ) {
				return false;
			}
		}
		return true;
	}
}
