using UnityEngine;

[System.Serializable]
public class AdMobActivity : MonoBehaviour {

	/// <summary>
	/// Each call builds a fresh AndroidJavaClass bound to the named Java class, which the caller
	/// disposes; the name must match the native plugin exactly, or every call below fails at runtime.
	/// </summary>
	static AndroidJavaClass GetPluginClass(){
	 return new AndroidJavaClass("jp.co.talroto.funghiGardeningKit.AdMobActivity");
	}
		
	public static void startAds()
	{
	using (AndroidJavaClass plugin = GetPluginClass()) plugin.CallStatic("startAds");
	}

	public static void stopAds()
	{
	using (AndroidJavaClass plugin = GetPluginClass()) plugin.CallStatic("stopAds");
	}

	public static int mannerMode()
	{
		// The Java method must return an int here, since CallStatic<int> fixes the JNI return
		// type.
		using (AndroidJavaClass plugin = GetPluginClass()) return plugin.CallStatic<int>("mannerMode");
	}

	public static  int AvailMem()
	{
		using (AndroidJavaClass plugin = GetPluginClass()) return plugin.CallStatic<int>("AvailMem");
	}

	public static  int Threshold()
	{
		using (AndroidJavaClass plugin = GetPluginClass()) return plugin.CallStatic<int>("Threshold");
	}

	public static bool LowMemory()
	{
		using (AndroidJavaClass plugin = GetPluginClass()) return plugin.CallStatic<bool>("LowMemory");
	}
		
}
