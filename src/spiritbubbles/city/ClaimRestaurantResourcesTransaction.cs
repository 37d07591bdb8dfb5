/*
 * Marks a restaurant as claimed by storing new building progress whose resourcesEarned holds the
 * restaurant's configured resource rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class ClaimRestaurantResourcesTransaction : BaseCityTransaction
	{
		private NodePath _nodePath;
		private RestaurantNodeConfig _restaurantConfig;

		/// <summary>
		/// The restaurant config comes from the caller rather than from the cityConfig passed to
		/// Execute.
		/// </summary>
		public ClaimRestaurantResourcesTransaction(NodePath nodePath, RestaurantNodeConfig restaurantConfig) {
			_nodePath = nodePath;
			_restaurantConfig = restaurantConfig;
		}

		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData) {
			// Existing progress at the node means the restaurant was already claimed, so a second
			// claim throws rather than granting rewards again.
			if (cityProgress.GetBuildingProgress(_nodePath) != null) {
				throw new UnityException("This restaurant at " + _nodePath + " is built already! Can't claim twice.");
			}

			BuildingProgress buildingProgress = new BuildingProgress();
			buildingProgress.resourcesEarned.AddResourceCollection(_restaurantConfig.GetResourceRewards());
			cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
		}
	}
}
