namespace alsanor.spiritbubbles.gameplay
{
	public class NotAdjacentToPowerUpFilter : BaseSpawnPowerUpFilter
	{
		protected override bool Filter(BubbleData bubbleData)
		{
			bool result = false;
			foreach (GridNodeData node in bubbleData.GridNodeData.adjacentNodes)
			{
				if (node.BubbleData != null && node.BubbleData.powerUp != null)
				{
					result = true;
					break;
				}
			}
			return !result;
		}
	}
}
