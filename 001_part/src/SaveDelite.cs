/*
 * Wipes all saved PlayerPrefs at startup, but only in development builds.
 */
using UnityEngine;

public class SaveDelite : MonoBehaviour {
	void Start () {
	if( Debug.isDebugBuild ){
		PlayerPrefs.DeleteAll ();
	}
}
}
