/*
 * Lists an enum type's values and picks one of them at random.
 */
using System;

namespace alsanor.spiritbubbles
{
	public static class EnumUtils
	{
		public static T[] GetValues<T>() where T : struct, Enum
		{
			return (T[])Enum.GetValues(typeof(T));
		}

		public static T GetRandomElement<T>() where T : struct, Enum
		{
			T[] values = GetValues<T>();
			// Integer Random.Range excludes the maximum, so every index fits.
			return values[UnityEngine.Random.Range(0, values.Length)];
		}
	}
}
