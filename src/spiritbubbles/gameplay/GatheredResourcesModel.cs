using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Bubbles gathered for city resources this level, counted per colour; the level's resource
	/// mappings turn them into resources.
	/// </summary>
	public class GatheredResourcesModel
	{
		public Dictionary<BubbleColor, int> gatheredBubbles = new Dictionary<BubbleColor, int>();

		public void AddGatheredBubbles(BubbleColor color, int amount = 1)
		{
			gatheredBubbles[color] = GetGatheredBubbles(color) + amount;
		}

		public int GetGatheredBubbles(BubbleColor color)
		{
			int amount;
			return gatheredBubbles.TryGetValue(color, out amount) ? amount : 0;
		}
	}
}
