/*
 * Builds a monument through BuildMonumentTransaction, and also records a funnel step for one
 * specific monument.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class BuildMonumentCommand : BaseCityTransactionAsyncCommand
	{
		protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath) {
			_cityModel.ModifyCity(new BuildMonumentTransaction(nodePath), _trackingData);

			TrackFunnel(nodePath);

			yield break;
		}

		private void TrackFunnel(NodePath nodePath)
		{
			// The funnel step fires only when the node is in city 1 on the main branch and is the
			// first configured monument; an empty monument list skips it.
			if (nodePath.city == 1 && nodePath.branch == BranchConstants.MAIN_BRANCH)
			{
				MonumentNodeConfig monumentNodeConfig = _cityModel.cityConfig.monuments.Count > 0 ? _cityModel.cityConfig.monuments[0] : null;
				if (monumentNodeConfig != null && monumentNodeConfig.path == nodePath)
				{
					_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.bridge_build);
				}
			}
		}

		protected override string GetTransactionNameForTracking()
		{
			return "build_monument";
		}
	}
}
