/*
 * Pairs a sprite with its shadow; AdjustShadow moves the shadow straight below the sprite while
 * keeping their world-space distance.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class SpriteShadowPair : MonoBehaviour
	{
		public SpriteRenderer sprite;
		public SpriteRenderer shadow;

		public void AdjustShadow()
		{
			Vector3 posDiff = sprite.transform.position - shadow.transform.position;
			shadow.transform.position += posDiff + Vector3.down * posDiff.magnitude;
		}
	}
}
