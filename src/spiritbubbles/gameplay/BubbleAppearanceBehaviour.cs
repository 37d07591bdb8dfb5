using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Draws a bubble of a colour: the colour's first sprite from the appearance config, or, when
	/// the config has none, no sprite and a tint of the colour.
	/// </summary>
	[RequireComponent(typeof(SpriteRenderer))]
	public class BubbleAppearanceBehaviour : MonoBehaviour
	{
		public BubbleAppearanceConfig bubbleAppearanceConfig;

		public void Setup(BubbleColor color)
		{
			var spriteRenderer = GetComponent<SpriteRenderer>();
			Sprite sprite = null;
			var appearance = bubbleAppearanceConfig != null ? bubbleAppearanceConfig.colors.Find(entry => entry.color == color) : null;
			if (appearance != null && appearance.sprites.sprites.Count > 0)
			{
				sprite = appearance.sprites.sprites[0];
			}
			spriteRenderer.sprite = sprite;
			spriteRenderer.color = sprite != null ? Color.white : color.ToColor();
		}
	}
}
