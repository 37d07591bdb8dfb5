namespace alsanor.spiritbubbles.gameplay
{
	public static class TagsHelper
	{
		/// <summary>
		/// Specfies if the tagged element permits bubbles to connect to it.
		/// </summary>
		public static bool AllowsBubbleConnection(string tag)
		{
			// These tags accept a bubble attaching without necessarily joining the grid. See
			// IsConnectableToGrid.
			return tag == Tags.BUBBLE_PRE_COLLISION_TRIGGER
				|| tag == Tags.SENSOR
				|| tag == Tags.FLAMMABLE;
		}

		/// <summary>
		/// Specifies if connecting the tagged element to a bubble grid should actually add it to the grid - as opposed to just connecting to it visually.
		/// </summary>
		public static bool IsConnectableToGrid(string tag)
		{
			// Only these tags become grid members when connected, and none of them overlaps
			// AllowsBubbleConnection.
			return tag == Tags.BUBBLE
				|| tag == Tags.OBJECTIVE_COLLECTIBLE;
		}

		/// <summary>
		/// Specifies if a power-up explosion should be triggered by hitting the tagged object
		/// </summary>
		public static bool IsPowerUpExplosionTrigger(string tag)
		{
			return tag == Tags.BUBBLE
				|| tag == Tags.OBJECTIVE_COLLECTIBLE
				|| tag == Tags.SPIKE;
		}

		/// <summary>
		/// Specifies if tagged object should be ignored by the aiming line
		/// </summary>
		public static bool IsIgnoredByAimingLine(string tag)
		{
			// Trigger-like and helper objects are skipped so the aiming line passes through them.
			return tag == Tags.SENSOR
				|| tag == Tags.LIFTING_BALLOON
				|| tag == Tags.FLAMMABLE
				|| tag == Tags.MINE_CART_WAYPOINT;
		}
	}
}
