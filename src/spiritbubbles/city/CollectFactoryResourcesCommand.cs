/*
 * Collects a built factory's stored output into city progress through
 * CollectFactoryResourcesTransaction, tracked under its own transaction name.
 */
using System.Collections;

namespace alsanor.spiritbubbles.city
{
	public class CollectFactoryResourcesCommand : BaseCityTransactionAsyncCommand
	{
		protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath) {
			_cityModel.ModifyCity(new CollectFactoryResourcesTransaction(nodePath), _trackingData);
			yield break;
		}

		protected override string GetTransactionNameForTracking()
		{
			return "collect_factory";
		}
	}
}
