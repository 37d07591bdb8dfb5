/*
 * Tries to spend coins from the inventory. With enough coins it deducts them, saves user data,
 * sets WasSuccessful and tracks the spend; otherwise it shows the out-of-coins dialog. Callers
 * read WasSuccessful after yielding the returned coroutine.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
	public class SpendCoinsCommand : BaseAsyncCommand
	{
		public bool WasSuccessful { get; private set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ITrackingService _trackingService { private get; set; }

		public Coroutine ExecuteAsync(int amount, SpendHardCurrencyTrackingData trackingData)
		{
			return StartCoroutine(Run(amount, trackingData));
		}

		private IEnumerator Run(int amount, SpendHardCurrencyTrackingData trackingData)
		{
			// An equal balance is enough: 100 coins with amount 100 succeeds and leaves 0.
			bool wouldPurchaseSucceed = _userDataModel.inventory.coins >= amount;

			if (wouldPurchaseSucceed)
			{
				_userDataModel.ModifyInventory(new CoinsTransaction(-1 * amount));
				_commandFactory.Get<SaveUserDataCommand>().Execute();
				WasSuccessful = true;
				_trackingService.TrackHardCurrencySpent(trackingData);
			}
			else
			{
				yield return _commandFactory.Get<ShowOutOfCoinsCommand>().ExecuteAsync(trackingData);
			}
		}
	}
}
