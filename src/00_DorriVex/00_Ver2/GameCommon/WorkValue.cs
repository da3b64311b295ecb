namespace GameCommon
{
	public static class WorkValue
	{
		// index of the per-language name[] arrays (= LanguageInspect's language ids)
		public enum LANGUAGE_TYPE
		{
			JPN = LanguageInspect.LANGUAGE_JAPAN,
			ENG = LanguageInspect.LANGUAGE_ENGLISH,
			CHI = LanguageInspect.LANGUAGE_CHINESETRADITIONAL,
			KOR = LanguageInspect.LANGUAGE_KOREAN,
		}
	}
}
