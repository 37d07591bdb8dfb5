/*
 * Spawns a Bomb power-up. On top of the base filters it narrows candidates to unhinged bubbles
 * next to a hinge of another color, then to those not beside a power-up, then to those within two
 * steps of a different-colored power-up; each step falls back to its input when nothing passes.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Spawns a Bomb on a random bubble
	/// </summary>
	public class SpawnBombCommand : SpawnPowerUpCommand
	{
		protected override PowerUpType GetPowerUpType()
		{
			return PowerUpType.Bomb;
		}

		protected override List<BaseSpawnPowerUpFilter> GetSpawningFilters()
		{
			var filters = base.GetSpawningFilters();
			filters.Add(new AdjacentToHingeOfOtherColorFilter());
			filters.Add(new NotAdjacentToPowerUpFilter());
			filters.Add(new CloseToPowerUpOnOtherColorFilter(2));
			return filters;
		}

		protected override BubbleData SelectBubbleFromFilteredResult(List<BubbleData> bubbles)
		{
			// Weight is the square of the neighbour count: 6 neighbours weigh 36 against 9 for 3.
			return bubbles.WeightedRandomElement(bubble => Mathf.Pow(bubble.GridNodeData.adjacentNodes.Count, 2f));
		}

	}
}
