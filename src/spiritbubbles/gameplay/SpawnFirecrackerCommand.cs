/*
 * Spawns a Firecracker power-up on a bubble with free launch space toward the top-left or
 * top-right. It keeps the free-space filter it created so the direction choice can read what that
 * filter recorded. The bubble is drawn from height-ordered quarters, with the lowest-Y quarter
 * most likely, and the direction falls back to a coin flip unless exactly one side is free.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class SpawnFirecrackerCommand : SpawnPowerUpCommand
	{
		/// <summary>
		/// Replaced each time GetSpawningFilters runs; GetDirectionForSpawn reads the instance
		/// filled during that same run.
		/// </summary>
		FreeLaunchSpotFilter _freeLaunchSpotFilter;

		protected override PowerUpType GetPowerUpType()
		{
			return PowerUpType.Firecracker;
		}

		protected override List<BaseSpawnPowerUpFilter> GetSpawningFilters()
		{
			var filters = base.GetSpawningFilters();
			filters.Add(_freeLaunchSpotFilter = new FreeLaunchSpotFilter(_bubblesEngine));
			return filters;
		}

		protected override PowerUpSpawningDirection GetDirectionForSpawn(BubbleData bubble)
		{
			// The coin flip stands when both sides or neither side is free; neither can happen
			// when the filter passed nothing and the unfiltered list went on.
			PowerUpSpawningDirection dir = Random.value < 0.5f ? PowerUpSpawningDirection.TopLeft : PowerUpSpawningDirection.TopRight;

			bool tlIsValid = _freeLaunchSpotFilter.FoundBubbleWithFreeDirectionAt(bubble, PowerUpSpawningDirection.TopLeft);
			bool trIsValid = _freeLaunchSpotFilter.FoundBubbleWithFreeDirectionAt(bubble, PowerUpSpawningDirection.TopRight);
			
			if (!tlIsValid && !trIsValid)
			{
				// neither top-left nor top-right seems like a good spot
				// (either one is occupied or the bubble is in the middle of the sand)
			}
			else if (tlIsValid && !trIsValid)
			{
				dir = PowerUpSpawningDirection.TopLeft;
			}
			else if (!tlIsValid && trIsValid)
			{
				dir = PowerUpSpawningDirection.TopRight;
			}
			else
			{
				// both are good, so we pick one randomly
			}

			return dir;
		}

		protected override BubbleData SelectBubbleFromFilteredResult(List<BubbleData> bubbles)
		{
			// Sorts in place, ascending by position Y, so index 0 holds the smallest Y.
			SortBubblesByHeight(bubbles);
			int startIndex, endIndex;
			float r = Random.value;
			// Quarters are picked with chances 40%, 30%, 20% and 10%, from the smallest-Y quarter
			// upward.
			if (r < 0.4f)
			{
				startIndex = 0;
				endIndex = Mathf.FloorToInt(bubbles.Count * 0.25f);
			}
			else if (r < 0.7f)
			{
				startIndex = Mathf.FloorToInt(bubbles.Count * 0.25f);
				endIndex = Mathf.FloorToInt(bubbles.Count * 0.5f);
			}
			else if (r < 0.9f)
			{
				startIndex = Mathf.FloorToInt(bubbles.Count * 0.5f);
				endIndex = Mathf.FloorToInt(bubbles.Count * 0.75f);
			}
			else
			{
				startIndex = Mathf.FloorToInt(bubbles.Count * 0.75f);
				endIndex = bubbles.Count;
			}
			// The integer Range excludes its end: with 10 bubbles and r = 0.5 the band is 2 to 5,
			// giving index 2, 3 or 4. With 3 bubbles and r < 0.4 the band is 0 to 0, and Range
			// returns the lower bound, index 0.
			int index = Random.Range(startIndex, endIndex);
			return bubbles[index];
		}

		private void SortBubblesByHeight(List<BubbleData> bubblesToChooseFrom)
		{
			bubblesToChooseFrom.Sort((bubble1, bubble2) =>
			{
				float y1, y2;

				y1 = _bubblesEngine.GetBubblePosition(bubble1).y;
				y2 = _bubblesEngine.GetBubblePosition(bubble2).y;
				return y1.CompareTo(y2);
			});
		}
	}
}
