using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A solid bouncer of one of the prefab shapes.
	/// </summary>
	[Serializable]
	public class BouncerConfig
	{
		public enum Type
		{
			Rect = 0,
			Round = 1,
			Square = 2,
			Triangle = 3
		}

		public int id;
		public Type type;
		public TransformConfig transform = new TransformConfig();
	}
}
