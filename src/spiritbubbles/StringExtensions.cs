/*
 * Substring test on strings that can ignore case, comparing ordinally rather than by culture.
 */
using System;

namespace alsanor.spiritbubbles
{
	public static class StringExtensions
	{
		public static bool Contains(this string source, string value, bool caseSensitive)
		{
			return source.IndexOf(value, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
