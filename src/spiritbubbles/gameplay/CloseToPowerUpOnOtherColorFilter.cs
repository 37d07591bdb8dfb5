/*
 * Keeps bubbles that have a power-up on a bubble of a different color within the given number of
 * grid steps, found by a depth-limited recursive walk over adjacent nodes.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class CloseToPowerUpOnOtherColorFilter : BaseSpawnPowerUpFilter
	{
		private readonly int _gridDistanceToCheck;

		public CloseToPowerUpOnOtherColorFilter(int gridDistanceToCheck)
		{
			_gridDistanceToCheck = gridDistanceToCheck;
		}

		protected override bool Filter(BubbleData bubbleData)
		{
			// Direct neighbours are step 1, so the remaining depth is one less; with 2, neighbours
			// and their neighbours are checked.
			return HasPowerUpNearby(bubbleData, bubbleData.GridNodeData, _gridDistanceToCheck - 1);
		}

		static bool HasPowerUpNearby(BubbleData bubbleData, GridNodeData nodeData, int rangeToCheck)
		{
			bool result = false;
			foreach(GridNodeData node in nodeData.adjacentNodes)
			{
				if (node.BubbleData != null)
				{
					bool hasPowerUp = node.BubbleData.powerUp != null;
					bool isColorDifferent = node.BubbleData.color != bubbleData.color;
					if (hasPowerUp && isColorDifferent)
					{
						result = true;
						break;
					}
				}
				// No visited set is kept, so nodes, the starting one included, may be checked more
				// than once; the walk stops at the first match.
				if (!result && rangeToCheck > 0)
				{
					result = HasPowerUpNearby(bubbleData, node, rangeToCheck-1);
				}
			}
			return result;
		}
	}
}
