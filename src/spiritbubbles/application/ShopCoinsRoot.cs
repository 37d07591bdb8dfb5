/*
 * Coin shop dialog that lists store products as rows and runs purchases through the payment
 * service. On construction it starts payment initialisation and tries to build the list. While the
 * service is not set up it shows a connecting message and polls every 0.3 seconds, then tries
 * again. A purchase either closes this shop and shows the success dialog, or shows the failure
 * dialog unless the user cancelled. Dismiss and back are tracked as a cancelled funnel step using
 * the flow data from Configure.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Services.InAppPurchase;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShopCoinsRoot : AnimatedModalSceneRoot
	{
		public Button dismissButton;
		public Image coinIcon;
		public CoinsLabel coinsLabel;
		public TextMeshProUGUI disabledLabel;
		public VerticalLayoutGroup contentPanel;
		public CoinShopListElement elementPrefab;

		private BuyHardCurrencyFlowTrackingData _flowTrackingData;

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ICoinsShopDescriptionsConfig _coinsShopDescriptionsConfig { private get; set; }

		[Inject]
		public IPaymentService _paymentService { private get; set; }

		[Inject]
		public ITrackingService _trackingService { private get; set; }

		public override void OnPostConstruct()
		{
			_paymentService.TryInitialize();

			dismissButton.onClick.AddListener(HandleDismissButtonPressed);
			// The template row is hidden; product rows are clones of it.
			elementPrefab.gameObject.SetActive(false);
			coinIcon.sprite = _coinsShopDescriptionsConfig.GetIcon();
			coinsLabel.SetupWithUserInventory(_userDataModel.GetInventory());

			TrySetup();
		}

		private void TrySetup()
		{
			List<ProductAndConfigEntry> products = _paymentService.GetProducts();

			// Three outcomes: not set up shows "connecting" and retries, set up with no products
			// shows the no-connection message, otherwise the product list is shown.
			if (products.Count == 0 ||
			    !_paymentService.IsSetup)
			{
				disabledLabel.gameObject.SetActive(true);
				contentPanel.gameObject.SetActive(false);

				if (!_paymentService.IsSetup)
				{
					StartCoroutine(TrySetupDelayedRoutine());
				}
				else
				{
					DisplayMessage(L.Format(LocaKeys.SHOP_coin_shop_no_connection));
				}
			}
			else
			{
				disabledLabel.gameObject.SetActive(false);
				contentPanel.gameObject.SetActive(true);
			}

			foreach (var productAndConfig in products)
			{
				var product = productAndConfig.product;
				// Products without a description in the shop config are logged and get no row.
				var description = _coinsShopDescriptionsConfig.GetDescriptionForId(product.productId);

				if (description != null)
				{
					var element = Instantiate(elementPrefab);
					element.transform.SetParent(contentPanel.transform, false);
					element.gameObject.SetActive(true);

					element.ConfigureWithProductConfigEntry(productAndConfig, description);
					// product is a per-iteration local, so each button's closure buys its own
					// product id.
					element.buyButton.onClick.AddListener(() =>
					                                      {
						                                      HandleBuyCoinsButtonPressed(product.productId);
					                                      });
				}
				else
				{
					SBDebug.LogError("No coin package description for id.", product.productId);
				}
			}
		}

		private IEnumerator TrySetupDelayedRoutine()
		{
			DisplayMessage(L.Format(LocaKeys.SHOP_coin_shop_connecting));

			// Polls with no time limit; the loop ends only when IsSetup turns true or the dialog's
			// coroutines stop.
			while (!_paymentService.IsSetup)
			{
				yield return new WaitForSeconds(0.3f);
			}

			TrySetup();
		}

		private void DisplayMessage(string message)
		{
			this.disabledLabel.text = message;
		}
		
		public void Configure(BuyHardCurrencyFlowTrackingData flowTrackingData)
		{
			_flowTrackingData = flowTrackingData;
		}

		private void HandleDismissButtonPressed()
		{
			//case cancel - not buying anything
			_trackingService.TrackPaymentFunnel(_flowTrackingData, "cancelled", string.Empty, string.Empty);

			Dismiss();
		}

		/// <summary>
		/// Tracks the same cancellation as the dismiss button before closing.
		/// </summary>
		protected override bool HandleBackButton()
		{
			//case cancel - not buying anything
			_trackingService.TrackPaymentFunnel(_flowTrackingData, "cancelled", string.Empty, string.Empty);

			Dismiss();

			return true;
		}

		private void HandleBuyCoinsButtonPressed(string productId)
		{
			StartCoroutine(BuyCoinsRoutine(productId));
		}

		private IEnumerator BuyCoinsRoutine(string productId)
		{
			PaymentOperation operation = _paymentService.BuyProduct(productId, _flowTrackingData);

			// Checked once per frame until the payment operation reports it has finished.
			while (!operation.hasFinished)
			{
				yield return null;
			}

			if (operation.wasSuccessful)
			{
				DismissOnResume(); //we dont want to go back to this screen if the user has bought coins

				// Waits until the success dialog command's coroutine completes.
				yield return _commandFactory.Get<ShowModalDialogCommand<PurchaseSuccessfulRoot>>().ExecuteAsync(null);
			}
			else
			{
			    PurchaseFailureReason failureReason = operation.failureReason;

                // A user cancel shows nothing and leaves the shop open; every other reason shows
                // the failure dialog.
                switch (failureReason)
				{
					case PurchaseFailureReason.UserCancelled:
						break;
					default:
						yield return _commandFactory.Get<ShowModalDialogCommand<PurchaseFailedRoot>>().ExecuteAsync(null);
						break;
				}
			}
		}
	}
}
