using UnityEngine;

/// <summary>
/// ログ出力
/// </summary>
public class RaLogUtil {

	public static void debugLog(object message){
		Debug.Log(message);
	}
}
