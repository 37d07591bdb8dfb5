using System;
using UnityEngine;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// A 2D position or scale in config data, kept in double precision.
	/// </summary>
	[Serializable]
	public struct Vec2
	{
		public double x;
		public double y;

		public Vec2(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public Vec2(Vector2 vector)
		{
			x = vector.x;
			y = vector.y;
		}

		/// <summary>
		/// z is 0.
		/// </summary>
		public Vector3 ToVector3()
		{
			return new Vector3((float)x, (float)y, 0f);
		}
	}
}
