/*
 * Builds a factory at a node path through BuildFactoryTransaction, tracked as a factory build.
 */
using System.Collections;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class BuildFactoryCommand : BaseCityTransactionAsyncCommand
	{
		protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath) {
			_cityModel.ModifyCity(new BuildFactoryTransaction(nodePath), _trackingData);
			yield break;
		}

		protected override string GetTransactionNameForTracking()
		{
			return "build_factory";
		}

		protected override void AddTrackingParametersBeforeTransaction(NodePath nodePath) {
			// Recorded before the build, while the node is still unbuilt.
			_trackingData["bldr_req"] = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
		}
	}
}
