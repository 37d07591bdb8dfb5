using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A set of sprites for one look, e.g. the frames or variants of a bubble colour.
	/// </summary>
	[Serializable]
	public class SpriteCollection
	{
		public List<Sprite> sprites = new List<Sprite>();
	}
}
