using UnityEngine;

[System.Serializable]
public class AdMobActivity : MonoBehaviour {

	/// <summary>
	/// Each call builds a fresh AndroidJavaClass bound to the named Java class; the name must match
	/// the native plugin exactly, or every call below fails at runtime.
	/// </summary>
	static AndroidJavaClass GetPluginClass(){
	 return new AndroidJavaClass("jp.co.talroto.funghiGardeningKit.AdMobActivity");
	}
		
	public static void startAds()
	{
	GetPluginClass().CallStatic("startAds");
	}

	public static void stopAds()
	{
	GetPluginClass().CallStatic("stopAds");
	}

	public static int mannerMode()
	{
		// The Java method must return an int here, since CallStatic<int> fixes the JNI return
		// type.
		return GetPluginClass().CallStatic<int>("mannerMode");
	}

	public static  int AvailMem()
	{
		return GetPluginClass().CallStatic<int>("AvailMem");
	}

	public static  int Threshold()
	{
		return GetPluginClass().CallStatic<int>("Threshold");
	}

	public static bool LowMemory()
	{
		return GetPluginClass().CallStatic<bool>("LowMemory");
	}
		
}
