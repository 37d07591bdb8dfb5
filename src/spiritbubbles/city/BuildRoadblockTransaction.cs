/*
 * Marks a roadblock as built by storing empty building progress at its node.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class BuildRoadblockTransaction : BaseCityTransaction
	{
		private NodePath _nodePath;

		public BuildRoadblockTransaction(NodePath nodePath) {
			_nodePath = nodePath;
		}

		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData) {
			// Existing progress means the roadblock is already built; a second build throws
			// instead of overwriting it.
			if (cityProgress.GetBuildingProgress(_nodePath) != null) {
				throw new UnityException("This roadblock at " + _nodePath + " is built already! Can't build twice.");
			}
			
			// No resources are recorded; the entry's presence alone marks it built.
			BuildingProgress buildingProgress = new BuildingProgress();
			cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
		}
	}
}
