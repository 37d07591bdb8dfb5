/*
 * Records a newly built factory in city progress at upgrade tier 0, with its clock set back so it
 * starts partly filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class BuildFactoryTransaction : BaseCityTransaction
	{
		private const float INITIAL_FILL = 0.33f;

		private NodePath _nodePath;

		public BuildFactoryTransaction(NodePath nodePath) {
			_nodePath = nodePath;
		}

		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData) {
			// Any existing progress at the node means it is already built, so building again
			// throws.
			if (cityProgress.GetBuildingProgress(_nodePath) != null) {
				throw new UnityException("This factory at " + _nodePath + " is built already! Can't build twice.");
			}

			FactoryNodeConfig factoryNodeConfig = cityConfig.GetFactoryNodeConfig(_nodePath);
			
			BuildingProgress buildingProgress = new BuildingProgress();

			buildingProgress.factoryProgress = new FactoryProgress();
			buildingProgress.factoryProgress.upgradeTierIndex = 0;

			// Back-dates lastTimeUsed so the factory appears to have produced about a third (0.33)
			// of its first tier's capacity.
			buildingProgress.factoryProgress.lastTimeUsed = FactoryResourceCalculator.FakeLastTimeUsedForTargetFillRate(INITIAL_FILL, factoryNodeConfig.upgradeTiers[0], DateTime.UtcNow);

			cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
		}
	}
}
