using UnityEngine;


//言語を調査するクラスLanguageInspect

/// <summary>
/// LanguageInspectとは、ゲームで使用している言語を調べるクラスです。
/// </summary>
public static class LanguageInspect 
{

	public const int LANGUAGE_JAPAN = 0;         // 日本語
	public const int LANGUAGE_ENGLISH = 1;       // 英語
	public const int LANGUAGE_CHINESETRADITIONAL = 2;    // 中国繁体字
	public const int LANGUAGE_KOREAN = 3;        // 韓国語

	public static int Language = LANGUAGE_JAPAN;//取得できた言語を格納する場所

	public static int Inspect()		//ゲームで使用している言語を調べる簡易関数
	{
		// Overwrites any earlier value of Language, so code reading it after Inspect sees only
		// this result.
		Language = LANGUAGE_JAPAN;
		Debug.Log("LanguageInspect Inspect Language = " + Language);
		return Language;
	}

}


/// <summary>
/// ストリーミングデータへのPASS取得クラス
/// </summary>
public class LoadPathName
{
    /// <summary>
    /// ストリーミングデータへのPASS取得
    /// OVER RIDE用
    /// </summary>
    /// <returns>ストリーミングデータへのPASS</returns>
	public	static	string	MystreamingAssetsPath()
	{
        // This path varies by platform; on Android it lies inside the package and cannot be read
        // with plain file APIs.
        return Application.streamingAssetsPath;
	}
	
}
