/*
 * Keeps only bubbles that hold no hinge.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class NoHingeFilter : BaseSpawnPowerUpFilter
	{
		protected override bool Filter(BubbleData bubbleData)
		{
			return bubbleData.hinge == null;
		}
	}
}
