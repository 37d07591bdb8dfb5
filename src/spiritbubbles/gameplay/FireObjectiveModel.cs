using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class FireObjectiveModel
	{
		/// <summary>
		/// Rooms from the bottom of the level up; the front one is the room in play, and it leaves
		/// the queue once all its flammables are lit.
		/// </summary>
		public Queue<FireObjectiveRoom> roomsQueue = new Queue<FireObjectiveRoom>();
	}
}
