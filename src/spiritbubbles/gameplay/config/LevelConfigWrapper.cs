using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// The asset a level's bundle holds: one level config.
	/// </summary>
	public class LevelConfigWrapper : ScriptableObject
	{
		public LevelConfig levelConfig = new LevelConfig();
	}
}
