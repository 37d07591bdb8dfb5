/*
 * Records a completed trader deal at its node, storing the requested resources as spent and the
 * reward as earned.
 */
using alsanor.spiritbubbles.city.config;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class ProcessTraderDealResourcesTransaction : BaseCityTransaction
	{
		private NodePath _nodePath;
		private TraderNodeConfig _traderNodeConfig;

		public ProcessTraderDealResourcesTransaction(NodePath nodePath, TraderNodeConfig traderNodeConfig) {
			_nodePath = nodePath;
			_traderNodeConfig = traderNodeConfig;
		}

		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData) {
			// Any existing progress means this deal was already processed, so repeating it throws.
			if (cityProgress.GetBuildingProgress(_nodePath) != null) {
				throw new UnityException("The trader deal with trader " + _nodePath + " has been processed already! Can't do it twice.");
			}

			BuildingProgress buildingProgress = new BuildingProgress();
			// Both sides are kept on one BuildingProgress, so the deal's request and reward stay
			// paired under the trader's node.
			buildingProgress.resourcesSpent.AddResourceCollection(_traderNodeConfig.GetResourceRequest());
			buildingProgress.resourcesEarned.AddResourceCollection(_traderNodeConfig.GetResourceReward());
			cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
		}
	}
}
