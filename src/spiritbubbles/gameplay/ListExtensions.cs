using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public static class ListExtensions
	{
		/// <summary>
		/// One element, each with the same chance; an empty list throws.
		/// </summary>
		public static T RandomElement<T>(this IList<T> list)
		{
			if (list.Count == 0)
			{
				throw new ArgumentException("Cannot pick a random element of an empty list");
			}
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// One element, chosen in proportion to its weight; when every weight is 0 the pick is
		/// uniform. An empty list throws.
		/// </summary>
		public static T WeightedRandomElement<T>(this IList<T> list, Func<T, float> weight)
		{
			var weights = new float[list.Count];
			var mask = new bool[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				weights[i] = Math.Max(0f, weight(list[i]));
				mask[i] = true;
			}
			return list[RandomIndexGenerator.GetIndex(weights, mask)];
		}
	}
}
