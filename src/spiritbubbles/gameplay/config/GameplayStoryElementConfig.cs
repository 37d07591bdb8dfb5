using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A story element, created hidden; the id (unique in the level) is what logic refers to.
	/// </summary>
	[Serializable]
	public class GameplayStoryElementConfig
	{
		public int id;
		public GameplayStoryElementType type;
		public TransformConfig transform = new TransformConfig();
	}
}
