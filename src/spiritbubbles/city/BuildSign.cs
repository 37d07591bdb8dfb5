/*
 * Holds the sprite renderer of a build sign object.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
	
	public class BuildSign : MonoBehaviour {
		public SpriteRenderer spriteRenderer;
	}
}
