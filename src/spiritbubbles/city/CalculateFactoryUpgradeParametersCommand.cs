/*
 * Works out the next upgrade tier of a built factory and that tier's coin price, returned as an
 * immutable FactoryUpgradeParameters pair.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public struct FactoryUpgradeParameters
	{
		public readonly int nextTierIndex;
		public readonly int upgradePrice;

		public FactoryUpgradeParameters(int nextTierIndex, int upgradePrice)
		{
			this.nextTierIndex = nextTierIndex;
			this.upgradePrice = upgradePrice;
		}
	}

	public class CalculateFactoryUpgradeParametersCommand : BaseCommand 
	{
		[Inject]
		public CityModel _cityModel { private get; set; }

		public FactoryUpgradeParameters Execute (NodePath nodePath)
		{	
			FactoryNodeConfig factoryConfig = _cityModel.cityConfig.GetFactoryNodeConfig(nodePath);
			List<FactoryUpgradeTier> tiers = factoryConfig.GetUpgradeTiers();

			// The factory must already be built at this node, since its factoryProgress is read
			// directly.
			BuildingProgress buildingProgress = _cityModel.GetBuildingProgress(nodePath);
			int currentTierIndex = buildingProgress.factoryProgress.upgradeTierIndex;

			// Tier indices are zero-based: a factory at index 1 gets nextTierIndex 2 and that
			// tier's priceCoins; at the last tier the list lookup throws.
			int factoryUpgradeTierIndex = currentTierIndex + 1;
			FactoryUpgradeTier upgradeTier = tiers[factoryUpgradeTierIndex];

			int upgradePrice = upgradeTier.priceCoins;

			return new FactoryUpgradeParameters(factoryUpgradeTierIndex, upgradePrice);
		}
	}
}
