using UnityEngine;

/// <summary>
/// 端末の言語からリソースの言語フォルダ名を選ぶ。
/// </summary>
public class LocalizeUtil {

	/// <summary>
	/// Application.systemLanguage の名前 ("Japanese", "English", ...)
	/// </summary>
	public static string systemLanguage(){
		return Application.systemLanguage.ToString();
	}

	/// <summary>
	/// Japanese "ja", French "fr", Italian "it", それ以外は "en"
	/// </summary>
	public static string localizeSelectString(){
		string select;
		switch(Application.systemLanguage){
			case SystemLanguage.Japanese:
				select = "ja";
				break;
			case SystemLanguage.French:
				select = "fr";
				break;
			case SystemLanguage.Italian:
				select = "it";
				break;
			default:
				select = "en";
				break;
		}
		return select;
	}

	/// <summary>
	/// "layout_mode00" -> "layout_mode00_ja"
	/// </summary>
	public static string localizeApp(string path){
		return path + "_" + localizeSelectString();
	}
}
