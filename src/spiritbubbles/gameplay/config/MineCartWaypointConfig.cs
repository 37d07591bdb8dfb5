using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A waypoint of the mine cart's path; the cart follows the waypoints by rising index and
	/// starts at the lowest.
	/// </summary>
	[Serializable]
	public class MineCartWaypointConfig
	{
		public int index;
		public TransformConfig transform = new TransformConfig();
	}
}
