using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// The companion of a level: whether it plays, the power-up it spawns, and how fast collected
	/// bubbles and shards charge it (each adds fillUpSpeed; neededForSpawn fills the gauge).
	/// </summary>
	[Serializable]
	public class CompanionConfig
	{
		public bool isEnabled;
		public PowerUpType powerUpType = PowerUpType.None;
		public float fillUpSpeed = 1f;
		public float neededForSpawn = 10f;
	}
}
