/*
 * Keeps a bubble only when it has no hinge itself and at least one adjacent bubble holds a hinge
 * of a different color.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class AdjacentToHingeOfOtherColorFilter : BaseSpawnPowerUpFilter
	{
		protected override bool Filter(BubbleData bubbleData)
		{
			bool result = false;
			if(bubbleData.hinge == null)
			{
				foreach(GridNodeData node in bubbleData.GridNodeData.adjacentNodes)
				{
					if(node.BubbleData != null && node.BubbleData.hinge != null && node.BubbleData.color != bubbleData.color)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

	}
}
