/*
 * Marks a monument as built in city progress and records its build price as resources spent.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class BuildMonumentTransaction : BaseCityTransaction
	{

		private NodePath _nodePath;

		public BuildMonumentTransaction(NodePath nodePath) {
			_nodePath = nodePath;
		}

		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData) {
			// Fails with an exception if the node already has progress, so a monument cannot be
			// built twice.
			if (cityProgress.GetBuildingProgress(_nodePath) != null) {
				throw new UnityEngine.UnityException("This monument at " + _nodePath + " is built already! Can't build twice.");
			}

			MonumentNodeConfig monumentConfig = cityConfig.GetMonumentNodeConfig(_nodePath);
			
			BuildingProgress buildingProgress = new BuildingProgress();
			// The price goes into resourcesSpent on the building's own progress.
			buildingProgress.resourcesSpent.AddResourceCollection(monumentConfig.GetBuildPrice());
			cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
		}
	}
}
