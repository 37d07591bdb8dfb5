/*
 * Converts factory production settings into amounts over time: resources accumulate at a tier's
 * per-minute rate since lastTimeUsed, capped at capacity.
 */
using UnityEngine;
using System;

namespace alsanor.spiritbubbles.city {

	public static class FactoryResourceCalculator {

		public static DateTime FakeLastTimeUsedForTargetFillRate(float capacityFraction, alsanor.spiritbubbles.city.config.FactoryUpgradeTier tier, DateTime now) {
			if (tier.resourcesPerMinute == 0) {
				throw new UnityException("Production rate can't be zero!");
			}
			// Example: capacity 30 at 2 per minute fills in 15 minutes; a fraction of 0.33 moves
			// the time back 4.95 minutes.
			float productionMinutesForFullCapacity = tier.capacity / tier.resourcesPerMinute;
			float productionMinutes = productionMinutesForFullCapacity * capacityFraction;
			return now.AddMinutes(-productionMinutes);
		}

		public static Resource GetResource(alsanor.spiritbubbles.city.config.FactoryNodeConfig factoryConfig, FactoryProgress factoryProgress, System.DateTime now) {
			if (factoryProgress.upgradeTierIndex >= factoryConfig.upgradeTiers.Count) {
				throw new UnityException("Factory config doesn't have enough tiers!");
			}
			alsanor.spiritbubbles.city.config.FactoryUpgradeTier tier = factoryConfig.upgradeTiers[factoryProgress.upgradeTierIndex];
			int amount = GetAmount(tier.resourcesPerMinute, tier.capacity, factoryProgress.lastTimeUsed, now);
			return new Resource(factoryConfig.producedResource, amount);
		}

		public static int GetAmount(float resourcesPerMinute, int capacity, DateTime lastTimeUsed, DateTime now) {
			TimeSpan waitTime = now - lastTimeUsed;

			// Partial units are floored, e.g. 2 per minute over 7.5 minutes gives 15; the result
			// is then capped at capacity.
			int amount = Mathf.FloorToInt(resourcesPerMinute * ((float)waitTime.TotalMinutes));

			return Mathf.Min(amount, capacity);
		}

		public static float GetRatio(alsanor.spiritbubbles.city.config.FactoryNodeConfig factoryConfig, FactoryProgress factoryProgress, System.DateTime now) {
			alsanor.spiritbubbles.city.config.FactoryUpgradeTier tier = factoryConfig.upgradeTiers[factoryProgress.upgradeTierIndex];
			int amount = GetAmount(tier.resourcesPerMinute, tier.capacity, factoryProgress.lastTimeUsed, now);
			// Amount over capacity, clamped to 0..1, so a full factory reads 1 and a negative
			// amount from a future lastTimeUsed reads 0.
			float ratio = (float)amount / tier.capacity;
			return Mathf.Clamp01(ratio);
		}
	}
}
