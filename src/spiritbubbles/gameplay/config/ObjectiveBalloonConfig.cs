/*
 * Holds only where an objective balloon is placed in the level.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	[Serializable]
	public class ObjectiveBalloonConfig
	{
		public TransformConfig transform = new TransformConfig();
	}
}
