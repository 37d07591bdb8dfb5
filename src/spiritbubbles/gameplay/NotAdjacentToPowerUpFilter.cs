/*
 * Keeps bubbles none of whose adjacent bubbles carries a power-up; the bubble's own power-up is
 * not looked at.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class NotAdjacentToPowerUpFilter : BaseSpawnPowerUpFilter
	{
		protected override bool Filter(BubbleData bubbleData)
		{
			bool isAdjacentToPowerUp = false;
			foreach (GridNodeData node in bubbleData.GridNodeData.adjacentNodes)
			{
				if (node.BubbleData != null && node.BubbleData.powerUp != null)
				{
					isAdjacentToPowerUp = true;
					break;
				}
			}
			return !isAdjacentToPowerUp;
		}
	}
}
