/*
 * Spawns a JumpingBomb power-up, adding to the base filters a preference for bubbles with no
 * hinged neighbour, and otherwise using the base random pick and no spawn direction.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Spawns a JumpingBomb on a random bubble
	/// </summary>
	public class SpawnJumpingBombCommand : SpawnPowerUpCommand
	{
		protected override PowerUpType GetPowerUpType()
		{
			return PowerUpType.JumpingBomb;
		}

		protected override List<BaseSpawnPowerUpFilter> GetSpawningFilters()
		{
			var filters = base.GetSpawningFilters();
			filters.Add(new FarFromHingesFilter());
			return filters;
		}
	}
}
