using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// The sprites of each bubble colour.
	/// </summary>
	public class BubbleAppearanceConfig : ScriptableObject
	{
		[Serializable]
		public class ColorAppearance
		{
			public BubbleColor color;
			public SpriteCollection sprites = new SpriteCollection();
		}

		public List<ColorAppearance> colors = new List<ColorAppearance>();

		/// <summary>
		/// Throws if the colour has no entry.
		/// </summary>
		public SpriteCollection GetCollection(BubbleColor color)
		{
			ColorAppearance appearance = colors.Find(entry => entry.color == color);
			if (appearance == null)
			{
				throw new UnityException("No appearance for bubble color " + color);
			}
			return appearance.sprites;
		}
	}
}
