/*
 * Asynchronous transaction that buys a factory's next tier. It computes the upgrade parameters for
 * the node and spends the upgrade price in coins, with tracking data naming the next tier index.
 * Only if the spend succeeded does it apply an UpgradeFactoryTransaction to the city; otherwise it
 * marks itself unsuccessful.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

// ReSharper disable once CheckNamespace

namespace alsanor.spiritbubbles.city {
	public class UpgradeFactoryCommand : BaseCityTransactionAsyncCommand {

		public UpgradeFactoryCommand() {
		}

		protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath) {
			
			FactoryUpgradeParameters upgradeParameters = _commandFactory.Get<CalculateFactoryUpgradeParametersCommand>().Execute(nodePath);
			string itemName = upgradeParameters.nextTierIndex.ToString();
			
			SpendHardCurrencyTrackingData trackingData = new SpendHardCurrencyTrackingData("upgrade_factory", 1, itemName, upgradeParameters.upgradePrice, nodePath.ToString());
			SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
			
			yield return spendCoinsCommand.ExecuteAsync(upgradeParameters.upgradePrice, trackingData);
			
			if (spendCoinsCommand.WasSuccessful) {
				_cityModel.ModifyCity(new UpgradeFactoryTransaction(nodePath), _trackingData);
			}
			else {
				WasSuccessful = false;
			}
		}


		/// <summary>
		/// Name under which the base class tracks this transaction.
		/// </summary>
		protected override string GetTransactionNameForTracking() {
			return "upgrade_factory";
		}
	}
}
