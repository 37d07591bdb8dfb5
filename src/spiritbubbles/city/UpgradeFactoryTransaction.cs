/*
 * City transaction that raises one factory's upgrade tier index by one. Execute throws a
 * UnityException when the node has no building progress or no factory progress. When tracking data
 * is given, it records the new tier as fac_tier before the increment; e.g. index 1 is tracked as
 * 2.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

// ReSharper disable once CheckNamespace

namespace alsanor.spiritbubbles.city {
	public class UpgradeFactoryTransaction : BaseCityTransaction {

		private NodePath _nodePath;

		public UpgradeFactoryTransaction(NodePath nodePath) {
			_nodePath = nodePath;
		}

		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData) {

			BuildingProgress buildingProgress = cityProgress.GetBuildingProgress(_nodePath);

			if (buildingProgress == null || buildingProgress.factoryProgress == null) {
				throw new UnityException("There is no factory at " + _nodePath + "! Can't upgrade.");
			}
			
			// add tracking data.
			if (trackingData != null) {
				trackingData["fac_tier"] = buildingProgress.factoryProgress.upgradeTierIndex + 1; //track the new, incremented tier level
			}
			
			buildingProgress.factoryProgress.upgradeTierIndex++;
		}
	}
}
