/*
 * Keeps bubbles for which the bubbles engine reports free space toward the top-left or the
 * top-right, and records which bubbles qualified in each direction. Those records let the spawn
 * command ask later which direction is free for its chosen bubble. They grow for the life of the
 * instance; SpawnFirecrackerCommand builds a new instance whenever it collects its filters.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class FreeLaunchSpotFilter : BaseSpawnPowerUpFilter
	{
		private readonly IBubblesEngine _bubblesEngine;
		private readonly List<BubbleData> _validBubblesTL = new List<BubbleData>();
		private readonly List<BubbleData> _validBubblesTR = new List<BubbleData>();
		public FreeLaunchSpotFilter(IBubblesEngine bubblesEngine)
		{
			_bubblesEngine = bubblesEngine;
		}

		/// <summary>
		/// Answers only from what Filter recorded, so it means something only after GetFilterResult
		/// has run; any other direction gives false.
		/// </summary>
		public bool FoundBubbleWithFreeDirectionAt(BubbleData bubble, PowerUpSpawningDirection direction)
		{
			bool result = false;
			switch (direction)
			{
				case PowerUpSpawningDirection.TopLeft:
					result = _validBubblesTL.Contains(bubble);
					break;
				case PowerUpSpawningDirection.TopRight:
					result = _validBubblesTR.Contains(bubble);
					break;
			}
			return result;
		}

		protected override bool Filter(BubbleData bubbleData)
		{
			bool isValid = false;

			// Both directions are tested on their own, so one bubble can be recorded in both
			// lists.
			if( _bubblesEngine.CheckFreeSpace(bubbleData, PowerUpSpawningDirection.TopLeft))
			{
				_validBubblesTL.Add(bubbleData);
				isValid = true;
			}

			if (_bubblesEngine.CheckFreeSpace(bubbleData, PowerUpSpawningDirection.TopRight))
			{
				_validBubblesTR.Add(bubbleData);
				isValid = true;
			}

			return isValid;
		}
	}
}
