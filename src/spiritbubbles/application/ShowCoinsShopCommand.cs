/*
 * Opens the coin shop modal after tracking an "open_shop" funnel step. The same flow data is
 * handed to the shop through Configure in the dialog command's setup callback. The returned
 * coroutine finishes when the modal command's coroutine does.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowCoinsShopCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ITrackingService _trackingService { private get; set; }

		public Coroutine ExecuteAsync(BuyHardCurrencyFlowTrackingData flowTrackingData)
		{
			return StartCoroutine(Run(flowTrackingData));
		}

		private IEnumerator Run(BuyHardCurrencyFlowTrackingData flowTrackingData)
		{
			_trackingService.TrackPaymentFunnel(flowTrackingData, "open_shop", string.Empty, string.Empty);

			yield return
				_commandFactory.Get<ShowModalDialogCommand<ShopCoinsRoot>>().ExecuteAsync(shopCoinsRoot =>
				                                                                           {
					                                                                           // Configure runs in the callback that receives the
					                                                                           // shop root, so the flow data is set before the shop
					                                                                           // tracks a cancel or purchase.
					                                                                           shopCoinsRoot.Configure(
						                                                                           flowTrackingData);
				                                                                           });
		}
	}
}
