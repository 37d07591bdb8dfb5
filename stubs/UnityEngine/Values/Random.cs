// Stand-in for the Unity engine (UnityEngine): the global pseudo-random generator (UnityEngine.Random).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Generator = new System.Random();

		/// <summary>
		/// Unity's value and float Range can reach their upper end, but NextDouble never returns 1,
		/// so here they never do.
		/// </summary>
		public static float value
		{
			get { return (float)s_Generator.NextDouble(); }
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = s_Generator.NextDouble() * 2.0 * Math.PI;
				double radius = Math.Sqrt(s_Generator.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * (float)s_Generator.NextDouble();
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			if (maxExclusive > minInclusive)
			{
				return (int)(minInclusive + s_Generator.NextInt64((long)maxExclusive - minInclusive));
			}
			if (maxExclusive < minInclusive)
			{
				return (int)(maxExclusive + 1 + s_Generator.NextInt64((long)minInclusive - maxExclusive));
			}
			return minInclusive;
		}
	}
}
