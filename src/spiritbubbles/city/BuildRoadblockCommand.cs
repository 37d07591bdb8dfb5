/*
 * Builds a roadblock through BuildRoadblockTransaction, tracked under its own transaction name.
 */
using System.Collections;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class BuildRoadblockCommand : BaseCityTransactionAsyncCommand
	{
		protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath) {
			_cityModel.ModifyCity(new BuildRoadblockTransaction(nodePath), _trackingData);
			yield break;
		}

		protected override string GetTransactionNameForTracking()
		{
			return "build_roadblock";
		}

		protected override void AddTrackingParametersBeforeTransaction(NodePath nodePath) {
			// Stored before the build while the roadblock is still unbuilt, so the required
			// builder count can still be asked.
			_trackingData["bldr_req"] = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
		}
	}
}
