/*
 * Claims a restaurant's city resources through ClaimRestaurantResourcesTransaction and adds its
 * coin reward to the user's inventory, tracked as a restaurant build.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class ClaimRestaurantRewardsCommand : BaseCityTransactionAsyncCommand
	{
		protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath) {
			RestaurantNodeConfig restaurantConfig = _cityModel.cityConfig.GetRestaurantNodeConfig(nodePath);
			_cityModel.ModifyCity(new ClaimRestaurantResourcesTransaction(nodePath, restaurantConfig), _trackingData);

			// Coins are added only for a positive reward; the base class then sees them in its
			// coin delta.
			if (restaurantConfig.coinsReward > 0) {
				_userDataModel.ModifyInventory(new CoinsTransaction(restaurantConfig.coinsReward));
			}

			yield break;
		}

		protected override string GetTransactionNameForTracking()
		{
			return "build_restaurant";
		}

		protected override void AddTrackingParametersBeforeTransaction(NodePath nodePath) {
			_trackingData["bldr_req"] = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
		}
	}
}
