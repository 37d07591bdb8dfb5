using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A room of the fire objective, listed from the bottom of the level up: the flammables to
	/// light, and the delimiter that opens when all of them are lit.
	/// </summary>
	[Serializable]
	public class FireObjectiveRoomConfig
	{
		public List<FireObjectiveFlammableConfig> flammables = new List<FireObjectiveFlammableConfig>();
		public FireObjectiveDelimiterConfig delimiter = new FireObjectiveDelimiterConfig();
	}

	/// <summary>
	/// The id (unique in the level) is what logic refers to.
	/// </summary>
	[Serializable]
	public class FireObjectiveFlammableConfig
	{
		public int id;
		public TransformConfig transform = new TransformConfig();
	}

	[Serializable]
	public class FireObjectiveDelimiterConfig
	{
		public TransformConfig transform = new TransformConfig();
	}
}
