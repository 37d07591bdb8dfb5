/*
 * Serializable level data for spikes, holding only where they sit.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
	[Serializable]
	public class SpikesConfig
	{
		public TransformConfig transform = new TransformConfig();
	}
}
