using System;
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

// ReSharper disable once CheckNamespace

namespace alsanor.spiritbubbles.city {
	/// <summary>
	/// Settles a trader deal: the net coin difference decides whether coins are spent, granted or
	/// left alone before the city is modified.
	/// </summary>
	public class ProcessTraderDealCommand : BaseCityTransactionAsyncCommand {

		public ProcessTraderDealCommand() {
		}

		protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath) {

			TraderNodeConfig traderConfig = _cityModel.cityConfig.GetTraderNodeConfig(nodePath);
			
			// Deferred so every branch applies the same city change, and only after the coin side
			// has succeeded.
			Action modifyCityAction = () => { _cityModel.ModifyCity(new ProcessTraderDealResourcesTransaction(nodePath, traderConfig), _trackingData); };

			// Example: reward 5 and request 20 gives -15, so 15 coins are spent.
			int coinsDelta = traderConfig.coinsReward - traderConfig.coinsRequest;

			// negative coinsDelta means that the trade involves spending coins
			if (coinsDelta < 0) {
				
				int spendAmount = -1 * coinsDelta;
				
				SpendHardCurrencyTrackingData trackingData = new SpendHardCurrencyTrackingData("trader_request", 1, "trader_request", spendAmount, nodePath.ToString());
				SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
				
				// Waits for the spend to finish; the city must not change unless the coins were
				// actually taken.
				yield return spendCoinsCommand.ExecuteAsync(spendAmount, trackingData);
				
				if (spendCoinsCommand.WasSuccessful) {
					modifyCityAction();
				}
				else {
					// On a failed spend the city stays untouched and the command reports failure.
					WasSuccessful = false;
				}
			
			}
			
			// positive coinsDelta means that the trade involves earning coins
			else if (coinsDelta > 0) {
				
				// Coins are granted before the city change, without a separate success check.
				_userDataModel.ModifyInventory(new CoinsTransaction(coinsDelta));
				modifyCityAction();
			}
			
			// if the coinsDelta is zero we don't have to modify the user coins, only the city
			else {
				modifyCityAction();
			}
		}


		protected override string GetTransactionNameForTracking() {
			return "trader_deal";
		}
	}
}
