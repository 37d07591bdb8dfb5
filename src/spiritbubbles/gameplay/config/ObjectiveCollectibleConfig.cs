using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A collectible placed in the grid; the id (unique in the level) is what logic refers to.
	/// </summary>
	[Serializable]
	public class ObjectiveCollectibleConfig
	{
		public int id;
		public int gridX;
		public int gridY;
	}
}
