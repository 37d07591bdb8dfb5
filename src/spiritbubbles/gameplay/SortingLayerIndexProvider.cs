/*
 * Gives each sprite renderer the next sorting order, counting up from 100 so later calls draw on
 * top; Reset restarts the count at 100.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public static class SortingLayerIndexProvider
	{
		const int LOWEST_MANAGED_SORTING_INDEX = 100;
		static int _layerSortingIndex = LOWEST_MANAGED_SORTING_INDEX;

		public static void Reset()
		{
			_layerSortingIndex = LOWEST_MANAGED_SORTING_INDEX;
		}

		public static void ApplyNextIndexToSpriteRenderer(SpriteRenderer spriteRenderer)
		{
			spriteRenderer.sortingOrder = _layerSortingIndex;
			_layerSortingIndex++;
		}
	}
}
