/*
 * Modal shown when a coin spend fails for lack of coins, offering either dismissal or a jump to
 * the coin shop. Configure must be called with the failed spend's tracking data before the shop
 * button is used, because the shop flow is built from it.
 */
using System.Collections;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class OutOfCoinsRoot : AnimatedModalSceneRoot
	{
		public Button dismissButton;
		public Button shopButton;

		[Inject]
		public CoroutineRunner _coroutineRunner { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		private SpendHardCurrencyTrackingData _attemptedSpendingTrackingData;

		public override void OnPostConstruct()
		{
			dismissButton.onClick.AddListener(HandleDismissButtonPressed);
			shopButton.onClick.AddListener(HandleShopButtonPressed);
		}

		public void Configure(SpendHardCurrencyTrackingData trackingData)
		{
			_attemptedSpendingTrackingData = trackingData;
		}

		private void HandleDismissButtonPressed()
		{
			Dismiss();
		}

		private void HandleShopButtonPressed()
		{
			_coroutineRunner.StartRoutine(ShowCoinsShopRoutine());
		}

		private IEnumerator ShowCoinsShopRoutine()
		{
			// The flow label joins spend type and item name; e.g. type "refill_lives" and item
			// "refill_lives" give "refill_lives:refill_lives".
			string flow = _attemptedSpendingTrackingData.type + ":" + _attemptedSpendingTrackingData.itemName;
			int coinsRequired = _attemptedSpendingTrackingData.coinsSpent;
			string location = _attemptedSpendingTrackingData.location;
			BuyHardCurrencyFlowTrackingData flowTrackingData = new BuyHardCurrencyFlowTrackingData(flow, coinsRequired, location);
            

			// As in the coin shop after a purchase, this dialog is flagged to close on resume
			// instead of being returned to once the shop is done.
			DismissOnResume();

			yield return _commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(flowTrackingData);
		}
	}
}
