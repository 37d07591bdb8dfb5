/*
 * Keeps bubbles without a power-up; unlike the default, an empty result stays empty.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public class NoPowerUpFilter : BaseSpawnPowerUpFilter
	{
		public NoPowerUpFilter()
		{
			IsPreventingEmptyResult = false;
		}
		
		protected override bool Filter(BubbleData bubbleData)
		{
			return bubbleData.powerUp == null;
		}
	}
}
