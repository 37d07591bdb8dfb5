using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// A pin of a string bouncer; the id (unique among string bouncers) is what connections refer
	/// to.
	/// </summary>
	[Serializable]
	public class StringBouncerConfig
	{
		public int id;
		public TransformConfig transform = new TransformConfig();
	}

	/// <summary>
	/// A string stretched between the two string bouncer pins named in bouncerRefs.
	/// </summary>
	[Serializable]
	public class StringBouncerConnectionConfig
	{
		public List<int> bouncerRefs = new List<int>();
	}
}
