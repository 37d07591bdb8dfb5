/*
 * Keeps bubbles with no hinged bubble next to them; a bubble that holds a hinge itself is also
 * kept, because its neighbours are then not checked.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class FarFromHingesFilter : BaseSpawnPowerUpFilter
	{
		protected override bool Filter(BubbleData bubbleData)
		{
			bool result = false;
			if (bubbleData.hinge == null)
			{
				foreach (GridNodeData node in bubbleData.GridNodeData.adjacentNodes)
				{
					if (node.BubbleData != null && node.BubbleData.hinge != null)
					{
						result = true;
						break;
					}
				}
			}
			return !result;
		}
	}
}
