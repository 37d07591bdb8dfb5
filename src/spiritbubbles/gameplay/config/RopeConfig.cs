using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A rope between the two grid bubbles named in bubbleRefs.
	/// </summary>
	[Serializable]
	public class RopeConfig
	{
		public List<int> bubbleRefs = new List<int>();
	}
}
