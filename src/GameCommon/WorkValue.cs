/*
 * Gives each language its LanguageInspect number, so a cast to int indexes per-language name
 * arrays.
 */
namespace GameCommon
{
	public static class WorkValue
	{
		// 言語別の name[] 配列の添字 (= LanguageInspect の言語番号)
		public enum LANGUAGE_TYPE
		{
			JPN = LanguageInspect.LANGUAGE_JAPAN,
			ENG = LanguageInspect.LANGUAGE_ENGLISH,
			CHI = LanguageInspect.LANGUAGE_CHINESETRADITIONAL,
			KOR = LanguageInspect.LANGUAGE_KOREAN,
		}
	}
}
