using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class MineCartWaypointData : BehaviourData<MineCartWaypointBehaviour>
	{
		/// <summary>
		/// The waypoint's place on the cart's path, from its config.
		/// </summary>
		public int editorIndex;
		public MineCartWaypointState state;
	}
}
