using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.LitJSON;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// Looks up texts in the table of the chosen language (Resources/Localization/&lt;language&gt;.json,
	/// key to text), then in the default language's table; a key found in neither is its own text.
	/// The player's choice is kept in PlayerPrefs.
	/// </summary>
	public class LocalizationService
	{
		private const string PREFERRED_LANGUAGE_KEY = "PREFERRED_LANGUAGE";
		private const string TABLES_PATH = "Localization/";

		private static LocalizationService _instance;

		private readonly Dictionary<LocalizationConstants.Language, Dictionary<string, string>> _tables =
			new Dictionary<LocalizationConstants.Language, Dictionary<string, string>>();

		public static LocalizationService Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new LocalizationService();
				}
				return _instance;
			}
		}

		/// <summary>
		/// The stored choice, or the default language when none is stored.
		/// </summary>
		public LocalizationConstants.Language PreferredLanguage
		{
			get
			{
				LocalizationConstants.Language language;
				if (Enum.TryParse(PlayerPrefs.GetString(PREFERRED_LANGUAGE_KEY, string.Empty), out language))
				{
					return language;
				}
				return LocalizationConstants.DEFAULT_LANGUAGE;
			}
			set
			{
				PlayerPrefs.SetString(PREFERRED_LANGUAGE_KEY, value.ToString());
				PlayerPrefs.Save();
			}
		}

		public static LocalizationConstants.Language GetCurrentLanguage()
		{
			return Instance.PreferredLanguage;
		}

		public string GetText(string key)
		{
			string text;
			if (GetTable(PreferredLanguage).TryGetValue(key, out text)
			    || GetTable(LocalizationConstants.DEFAULT_LANGUAGE).TryGetValue(key, out text))
			{
				return text;
			}
			return key;
		}

		private Dictionary<string, string> GetTable(LocalizationConstants.Language language)
		{
			Dictionary<string, string> table;
			if (!_tables.TryGetValue(language, out table))
			{
				TextAsset asset = Resources.Load<TextAsset>(TABLES_PATH + language);
				table = asset != null ? JsonMapper.ToObject<Dictionary<string, string>>(asset.text) : null;
				if (table == null)
				{
					SBDebug.LogError("No localization table for " + language);
					table = new Dictionary<string, string>();
				}
				_tables[language] = table;
			}
			return table;
		}
	}
}
