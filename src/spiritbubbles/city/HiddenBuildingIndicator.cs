/*
 * Holds the sprite renderer of a hidden-building indicator object.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
	public class HiddenBuildingIndicator : MonoBehaviour {

		public SpriteRenderer spriteRenderer;
	}
}
