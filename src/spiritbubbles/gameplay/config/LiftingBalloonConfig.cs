using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A balloon tied to the grid bubbles named in bubbleRefs.
	/// </summary>
	[Serializable]
	public class LiftingBalloonConfig
	{
		public TransformConfig transform = new TransformConfig();
		public List<int> bubbleRefs = new List<int>();
	}
}
