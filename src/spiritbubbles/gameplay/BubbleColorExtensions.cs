/*
 * Maps each bubble colour to a fixed tint, used for effects and, by BubbleAppearanceBehaviour, for
 * a bubble that has no sprite.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public static class BubbleColorExtensions
	{
		/// <summary>
		/// The tint used for effects of a bubble of this colour.
		/// </summary>
		public static Color ToColor(this BubbleColor color)
		{
			switch (color)
			{
				case BubbleColor.Blue:
					return new Color(0.2f, 0.45f, 1f);
				case BubbleColor.Green:
					return new Color(0.3f, 0.85f, 0.25f);
				case BubbleColor.Orange:
					return new Color(1f, 0.55f, 0.1f);
				case BubbleColor.Pink:
					return new Color(1f, 0.45f, 0.75f);
				case BubbleColor.Purple:
					return new Color(0.6f, 0.3f, 0.9f);
				case BubbleColor.Red:
					return new Color(0.95f, 0.2f, 0.2f);
				case BubbleColor.Yellow:
					return new Color(1f, 0.9f, 0.2f);
				// Any colour not listed gets white, which leaves a sprite's own colours untinted.
				default:
					return Color.white;
			}
		}
	}
}
