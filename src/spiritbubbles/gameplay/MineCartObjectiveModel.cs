using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class MineCartObjectiveModel
	{
		/// <summary>
		/// The cart's path in editor index order; the cart starts at the first waypoint.
		/// </summary>
		public List<MineCartWaypointData> waypoints = new List<MineCartWaypointData>();

		/// <summary>
		/// Index in waypoints of the waypoint the cart goes to next.
		/// </summary>
		public int nextWaypointIndex;
	}
}
