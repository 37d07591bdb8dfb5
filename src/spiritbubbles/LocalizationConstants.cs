using System.Collections.Generic;

namespace alsanor.spiritbubbles
{
	public static class LocalizationConstants
	{
		/// <summary>
		/// Each value is a language key, which also names that language's text table.
		/// </summary>
		public enum Language
		{
			en
		}

		public const Language DEFAULT_LANGUAGE = Language.en;

		/// <summary>
		/// The languages the player may choose, in the order the settings list shows them.
		/// </summary>
		public static readonly List<Language> supportedLanguages = new List<Language> { Language.en };

		public static string LanguageKeyToFullName(Language language)
		{
			switch (language)
			{
				case Language.en: return "English";
				default: return language.ToString();
			}
		}
	}
}
