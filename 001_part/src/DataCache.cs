/*
 * Generic string-keyed store over one Dictionary; writes overwrite, and a missing key returns
 * default(T), which is null for the texture, asset and Hashtable caches GameData keeps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 名前で引くキャッシュ。add はシーンで読んだもの、addFix は起動時に読んでおくもの。
/// どちらも同じ表に入り、同じキーなら後のものに置き換わる。無いキーの get は default。
/// </summary>
public class DataCache<T> {

	private Dictionary<string, T> table = new Dictionary<string, T>();

	public void add( string key , T value ) {
		table[ key ] = value ;
	}

	public void addFix( string key , T value ) {
		table[ key ] = value ;
	}

	public T get( string key ) {
		T value ;
		if( table.TryGetValue( key , out value ) ) {
			return value ;
		}
		return default( T ) ;
	}
}
