/*
 * Wires the injected payment listener into the payment service when executed. Also holds two data
 * types: a purchase record whose outcome fields start at defaults, and a pairing of a store
 * product with its coins package config entry.
 */
using alsanor.spiritbubbles.analytics;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ApplicationReadyForPaymentsCommand : BaseCommand
	{
		public ApplicationReadyForPaymentsCommand()
		{
		}

		/// <summary>
		/// Execute uses both injected values with no null check, so injection must finish before
		/// Execute runs.
		/// </summary>
		[Inject]
		public IPaymentService _paymentService { private get; set; }

		[Inject]
		public PaymentServiceListener _paymentServiceListener { private get; set; }

		public void Execute()
		{
			_paymentService.SetListener(_paymentServiceListener);
		}
	}

	public class PaymentOperation
	{
		public          string                                productId;
		public          BuyHardCurrencyFlowTrackingData       flowTrackingData;
		public          bool                                  wasSuccessful;
		public          Alsanor.Services.InAppPurchase.PurchaseFailureReason failureReason;
		public          bool                                  hasFinished;

		/// <summary>
		/// Only productId is set here; success, failure reason and hasFinished keep their defaults
		/// until something writes them.
		/// </summary>
		public PaymentOperation(string productId)
		{
			this.productId = productId;
		}
	}

	public class ProductAndConfigEntry
	{
		public readonly Alsanor.Services.InAppPurchase.Product    product;
		public readonly CoinsPackageConfigEntry configEntry;

		public ProductAndConfigEntry(Alsanor.Services.InAppPurchase.Product product, CoinsPackageConfigEntry configEntry)
		{
			this.product     = product;
			this.configEntry = configEntry;
		}
	}
}
