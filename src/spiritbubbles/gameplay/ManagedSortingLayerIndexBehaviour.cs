/*
 * On Awake, assigns the next index from SortingLayerIndexProvider to the referenced sprite
 * renderer, so the resulting order follows the order in which instances wake.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class ManagedSortingLayerIndexBehaviour : MonoBehaviour
	{
		public SpriteRenderer spriteRenderer;

		public void Awake()
		{
			SortingLayerIndexProvider.ApplyNextIndexToSpriteRenderer(spriteRenderer);
		}
	}
}
