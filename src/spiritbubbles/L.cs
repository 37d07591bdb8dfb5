using System.Globalization;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// Localised texts: L.Format(key, args) fills the key's text in the current language with the
	/// arguments ({0}, {1}, ...).
	/// </summary>
	public static class L
	{
		public static string Format(string key, params object[] args)
		{
			string text = LocalizationService.Instance.GetText(key);
			if (args == null || args.Length == 0)
			{
				return text;
			}
			return string.Format(CultureInfo.InvariantCulture, text, args);
		}

		/// <summary>
		/// Whole numbers with thousands separators, e.g. 12345 gives "12,345".
		/// </summary>
		public static string FormatNumber(int number)
		{
			return number.ToString("N0", CultureInfo.InvariantCulture);
		}
	}
}
