/*
 * Holds the level's balloon data list, with capacity for one balloon up front.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay {
	public class ObjectiveBalloonModel {
		public List<ObjectiveBalloonData> balloons = new List<ObjectiveBalloonData>(1);
	}
}
