/*
 * Serializes the GameData singleton into a flat list of uint and restores it in the same order.
 * readGameData and writeGameData walk the fields in the same sequence with one running position.
 * Any field added, removed or reordered in one method must change in the other as well, or every
 * later value shifts. save rebuilds the list before passing it to FileIo.ext_save, and load
 * applies a list only when ext_load returns true.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GameData を uint の並びにして "SaveData1" に保存し、読み戻す。
/// 並び: 所持金、エサ（種類、feedDate、goneDate、thisDate）、設備 4、消耗品 4、カビ 3（float のビット）、
/// moldDialgFlg、ゲームフラグ、生まれたフラグ、収穫数、アイテムフラグ、生える時間、カビた時間、
/// なめこ枠ごとに type、image、mode、bornDate。日付は ticks の上位、下位の二つ。
/// </summary>
public class DataSave {

	private const string SAVE_NAME = "SaveData1";

	/// <summary>
	/// Holds the last list built or loaded; save rebuilds it before writing.
	/// </summary>
	private List<uint> saveData;

	public DataSave() {
		saveData = new List<uint>();
	}

	public List<uint> readGameData() {
		GameData gameData = GameData.getInstance();
		List<uint> list = new List<uint>();

		// An int cast to uint and back keeps its bit pattern in unchecked code, so a negative
		// amount survives the round trip.
		list.Add( (uint)gameData.money );

		list.Add( (uint)gameData.feedType );
		addDate( list, gameData.feedDate );
		addDate( list, gameData.goneDate );
		addDate( list, gameData.thisDate );

		list.Add( (uint)gameData.woodType );
		list.Add( (uint)gameData.humiType );
		list.Add( (uint)gameData.heatType );
		list.Add( (uint)gameData.lightType );

		list.Add( (uint)gameData.drugType );
		list.Add( (uint)gameData.drugTime );
		list.Add( (uint)gameData.keepType );
		list.Add( (uint)gameData.keepTime );

		// Storing the float's bits keeps the value exact, so a mold level such as 0.01 reads back
		// unchanged.
		foreach( float level in gameData.moldItem ) {
			list.Add( BitConverter.SingleToUInt32Bits( level ) );
		}
		list.Add( gameData.moldDialgFlg ? 1u : 0u );

		addInts( list, gameData.gameFlag );
		addInts( list, gameData.bornFlag );
		addInts( list, gameData.cropFlag );
		addInts( list, gameData.itemFlag );

		addDate( list, gameData.growDate );
		addDate( list, gameData.moldDate );

		// The slot count comes from the current namekoItems, so reading expects the same number of
		// slots as when the data was saved.
		foreach( GameDataNameko nameko in gameData.namekoItems ) {
			list.Add( (uint)nameko.type );
			list.Add( (uint)nameko.image );
			list.Add( (uint)nameko.mode );
			addDate( list, nameko.bornDate );
		}

		saveData = list;
		return list;
	}

	public void save() {
		readGameData();
		FileIo.ext_save( SAVE_NAME, saveData );
	}

	/// <summary>
	/// 読めてチェックも通ったときだけ GameData に入れる。駄目なら新しいゲームのまま。
	/// </summary>
	public void load() {
		List<uint> list = new List<uint>();
		if( FileIo.ext_load( SAVE_NAME, list ) ) {
			saveData = list;
			writeGameData( list );
		}
	}

	private void writeGameData( List<uint> list ) {
		GameData gameData = GameData.getInstance();
		int pos = 0;

		gameData.setMoney( (int)list[ pos++ ] );

		gameData.feedType = (int)list[ pos++ ];
		gameData.feedDate = readDate( list, ref pos );
		gameData.goneDate = readDate( list, ref pos );
		gameData.thisDate = readDate( list, ref pos );
		// countDate restarts at the saved time, so the next secUpDate subtracts all the time since
		// the save from the drug and keep seconds.
		gameData.countDate = gameData.thisDate;

		gameData.woodType = (int)list[ pos++ ];
		gameData.humiType = (int)list[ pos++ ];
		gameData.heatType = (int)list[ pos++ ];
		gameData.lightType = (int)list[ pos++ ];

		gameData.drugType = (int)list[ pos++ ];
		gameData.drugTime = (int)list[ pos++ ];
		gameData.keepType = (int)list[ pos++ ];
		gameData.keepTime = (int)list[ pos++ ];

		for( int i = 0; i < gameData.moldItem.Length; i++ ) {
			gameData.moldItem[ i ] = BitConverter.UInt32BitsToSingle( list[ pos++ ] );
		}
		gameData.moldDialgFlg = ( list[ pos++ ] != 0 );

		readInts( list, ref pos, gameData.gameFlag );
		readInts( list, ref pos, gameData.bornFlag );
		readInts( list, ref pos, gameData.cropFlag );
		readInts( list, ref pos, gameData.itemFlag );

		// growDate and moldDate also restore saved times, so secUpDate catches up growth and mold
		// for the time away, capped by the slot and mold counts.
		gameData.growDate = readDate( list, ref pos );
		gameData.moldDate = readDate( list, ref pos );

		foreach( GameDataNameko nameko in gameData.namekoItems ) {
			nameko.type = (int)list[ pos++ ];
			nameko.image = (int)list[ pos++ ];
			nameko.mode = (int)list[ pos++ ];
			nameko.bornDate = readDate( list, ref pos );
		}
	}

	// 日付は ticks を上位、下位の順に
	private static void addDate( List<uint> list , DateTime date ) {
		long ticks = date.Ticks;
		// Example: ticks 0x1_0000_0005 are stored as high 1, then low 5; the low cast keeps only
		// the bottom 32 bits.
		list.Add( (uint)( ticks >> 32 ) );
		list.Add( (uint)ticks );
	}

	private static DateTime readDate( List<uint> list , ref int pos ) {
		long high = list[ pos++ ];
		long low = list[ pos++ ];
		// uint values widen to long without sign extension, so shifting high back and OR-ing low
		// rebuilds the original ticks.
		return new DateTime( ( high << 32 ) | low );
	}

	private static void addInts( List<uint> list , int[] values ) {
		foreach( int value in values ) {
			list.Add( (uint)value );
		}
	}

	private static void readInts( List<uint> list , ref int pos , int[] values ) {
		for( int i = 0; i < values.Length; i++ ) {
			values[ i ] = (int)list[ pos++ ];
		}
	}
}
