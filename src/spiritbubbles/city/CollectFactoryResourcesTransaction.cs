/*
 * Collects what a factory has produced since it was last used, adds it to the building's earned
 * resources and restarts its production clock.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class CollectFactoryResourcesTransaction : BaseCityTransaction
	{
		private NodePath _nodePath;

		public CollectFactoryResourcesTransaction(NodePath nodePath) {
			_nodePath = nodePath;
		}

		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData) {
			BuildingProgress buildingProgress = cityProgress.GetBuildingProgress(_nodePath);
			// Requires the node to hold factory progress; an unbuilt node, or progress without
			// factoryProgress, throws.
			if (buildingProgress == null || buildingProgress.factoryProgress == null) {
				throw new UnityException("This factory is not built yet " + _nodePath + "! Can't collect resources.");
			}
			
			FactoryNodeConfig factoryNodeConfig = cityConfig.GetFactoryNodeConfig(_nodePath);
			FactoryProgress factoryProgress = buildingProgress.factoryProgress;

			// One timestamp serves the amount, the fill ratio and the reset, so all three agree.
			System.DateTime now = System.DateTime.UtcNow;
			Resource factoryResource = FactoryResourceCalculator.GetResource (factoryNodeConfig, factoryProgress, now);

			if (trackingData != null) {
				float ratio = FactoryResourceCalculator.GetRatio(factoryNodeConfig, factoryProgress, now);
				// Fill is stored as a whole percent and the tier as one-based, e.g. ratio 0.5 at
				// index 0 gives 50 and 1.
				trackingData["fac_fill"] = Mathf.RoundToInt(100*ratio);
				trackingData["fac_tier"] = factoryProgress.upgradeTierIndex + 1;
			}

			buildingProgress.resourcesEarned.AddResource (factoryResource);

			buildingProgress.factoryProgress.lastTimeUsed = now;
		}
	}
}
