using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A room of the fire objective: its flammables, all to be lit, and the delimiter that closes
	/// it off from the room above.
	/// </summary>
	public class FireObjectiveRoom
	{
		public List<FireObjectiveFlammableData> flammables = new List<FireObjectiveFlammableData>();
		public FireObjectiveDelimiterData delimiter;
	}
}
