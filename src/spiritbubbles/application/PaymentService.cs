using System.Collections.Immutable;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Lambda.Control.Concurrent;
using Alsanor.Lambda.Data;
using Alsanor.Lambda.Storage;
using Alsanor.Services;
using Alsanor.Services.InAppPurchase;
using Alsanor.Services.InAppPurchase.Integration;
using Alsanor.Services.Payment;
using Alsanor.ThreadSafe.Async;
using Configuration = Alsanor.Services.InAppPurchase.Configuration;
namespace alsanor.spiritbubbles.application{
	public class PaymentService : MonoBehaviour, IStoreListener, IPaymentService
	{
		private ConfigService ConfigService
		{
			get
			{
				var applicationServicesHolder = ApplicationServicesHolder.FindInstance();
				if(applicationServicesHolder != null)
				{
					return applicationServicesHolder.ConfigService;
				}
				return null;
			}
		}
        
        private PaymentOperation _pendingOperation;
		private IStoreController _storeController;
		private bool _isSettingUp;
		private bool _isSetup;
		private IPaymentServiceListener  _paymentServiceListener;
		
		private ITrackingService TrackingService
		{
			get
			{
				var applicationServicesHolder = ApplicationServicesHolder.FindInstance();
				if(applicationServicesHolder != null)
				{
					return applicationServicesHolder.TrackingService;
				}
				return null;
			}
		}
		
		public bool IsSetup
		{
			get
			{
				return _isSetup && SbsService.IsAuthenticated() && ConfigService != null && ConfigService.IsSetup();
			}
		}

		public void TryInitialize()
		{
			if(!_isSetup && !_isSettingUp)
			{
				if(ConfigService != null && ConfigService.IsSetup())
				{
					_isSettingUp = true;
					AlsanorPurchasing.Initialize(GetStoreListener(), GetStoreConfig());
				}
			}
		}

		public void SetListener(IPaymentServiceListener listener)
		{
			_paymentServiceListener = listener;
		}
		
		public void Reset()
		{
			_paymentServiceListener = null;
		}
		
		public List<ProductAndConfigEntry> GetProducts()
		{
            if (!IsSetup)
            {
                return new List<ProductAndConfigEntry>();
            }
            SBDebug.AddBreadcrumb("PaymentService::GetProducts");
            var products = _storeController.Products;
			var config = ConfigService.GetConfig<CoinsShopConfig>();
			var productIds = config.displayOrder;
			
			List<ProductAndConfigEntry> productsAndConfigs = new List<ProductAndConfigEntry>();
		
			foreach(var productId in productIds)
			{
				var product = products.Find(p => p.productId == productId);
				CoinsPackageConfigEntry entry = config.GetEntryForId(productId);
				if(product != null && entry != null)
				{
					var productAndConfigEntry = new ProductAndConfigEntry(product, entry);
					productsAndConfigs.Add(productAndConfigEntry);
				}
				if(product == null)
				{
					SBDebug.LogError("No store product for id", productId);
				}
				if(entry == null)
				{
					SBDebug.LogError("No config entry for id", productId);
				}
			}
			
			return productsAndConfigs;
		}

		public PaymentOperation BuyProduct(string productId, BuyHardCurrencyFlowTrackingData flowTrackingData)
		{
			SBDebug.AddBreadcrumb("PaymentService::BuyProduct " + productId);
			if (_pendingOperation != null)
			{
				TrackPaymentFunnel(flowTrackingData, "buy_product_failed", string.Empty, "Previous operation pending");
				return PreviousOperationIsPending(productId, flowTrackingData);
			}
			TrackPaymentFunnel(flowTrackingData, "buy_product", string.Empty, productId);
            var operation = new PaymentOperation(productId);
            operation.flowTrackingData = flowTrackingData;
			_storeController.InitiatePurchase(productId);
			_pendingOperation = operation;
			return operation;
		}

		private PaymentOperation PreviousOperationIsPending(string productId, BuyHardCurrencyFlowTrackingData flowTrackingData)
		{
			PaymentOperation operation = new PaymentOperation(productId);
			operation.wasSuccessful = false;
            operation.failureReason = PurchaseFailureReason.ExistingPurchasePending;
            operation.hasFinished = true;
            operation.flowTrackingData = flowTrackingData;
			return operation;
		}

		private void Start()
		{
			AlsanorPurchasingLoggingUtil.VerboseLogging = true;
			TryInitialize();
		}

		private void OnApplicationPause(bool paused)
		{
			if(!paused)
			{
				TryInitialize();
			}
		}
		
		public void OnInitialized(IStoreController controller)
		{
			_storeController = controller;
			SBDebug.AddBreadcrumb("PaymentService initialized");
			_isSettingUp = false;
			_isSetup = true;
		}

		public void OnInitializedFailed(InitializationFailureReason error)
		{
			_isSettingUp = false;
			_isSetup = false;
			SBDebug.AddBreadcrumb("PaymentService FAILED initialisation: " + error);
        }

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(PurchaseFailedEventArgs e)
		{
            BuyHardCurrencyFlowTrackingData trackingData = null;
            string message = "Payment failed " + e.message + " " + e.purchasedProduct + " " + e.reason;
            if (_pendingOperation == null)
			{
				SBDebug.AddBreadcrumb("OnPurchaseFailed with no _pendingOperation");
			}
			else
			{
				trackingData = _pendingOperation.flowTrackingData;
                _pendingOperation.failureReason = e.reason;
				_pendingOperation.wasSuccessful = false;
				_pendingOperation.hasFinished = true;
				_pendingOperation = null;
			}
            if (e.reason == PurchaseFailureReason.UserCancelled)
            {
	            TrackPaymentFunnel(trackingData, "cancelled", string.Empty, string.Empty);
            }
            else
            {
				TrackPaymentFunnel(trackingData, "buy_product_failed", string.Empty, e.reason + " " + e.message);
            }
		}

		public void OnPurchaseDeferred(string productId)
		{
			//Not needed, but required for compile.
		}

		public void OnLogNativeMessage(LogType type, string message)
		{
			//Not needed, but required for compile.
		}

		private bool ApplyTransactionToUserState(Transaction transaction)
		{
			if (_paymentServiceListener == null)
			{
				return false;
			}

			_paymentServiceListener.OnBuyProductWasSuccessful(transaction.productId);
            BuyHardCurrencyFlowTrackingData trackingData = null;
            if (_pendingOperation != null)
			{
                trackingData = _pendingOperation.flowTrackingData;
				_pendingOperation.wasSuccessful = true;
				_pendingOperation.hasFinished = true;
				_pendingOperation = null;
			}
			TrackPaymentFunnel(trackingData, "buy_product_success", transaction.transactionId, string.Empty);
			return true;
		}

		private void TrackTransactionState(TransactionState state, Transaction transaction)
		{
		}

		private Dictionary<string, object> AddTrackingParametersToTransactionTrackingData(Transaction transaction,
			Dictionary<string, object> trackingData)
		{
			if (TrackingService != null)
			{
				TrackingService.AddAllParametersToExternalTrackingCall(trackingData);
			}
			else
			{
    			SBDebug.LogWarning("Tracking service not set up in AddTrackingParametersToTransactionTrackingData",
	    			transaction.productId);
			}
			if (ConfigService != null)
			{
				var productId = transaction.productId;
				var config = ConfigService.GetConfig<CoinsShopConfig>();
				var entry = config.GetEntryForId(productId);
				var quantity = entry.CalculateTotalCoins();
				trackingData["quantity"] = quantity;
			}
			else
			{
				SBDebug.LogWarning("Config service not set up in AddTrackingParametersToTransactionTrackingData", 
					transaction.productId);
			}
			trackingData["item"] = "coins";
			return trackingData;
		}
		
		private IStoreListener GetStoreListener()
		{
			return new ValidatingStoreListener(this, ValidateTransaction, ApplyTransactionToUserState, TrackTransactionState, false);
		}

		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		private void CI_PopulateMockProducts(List<Product> products)
		{
			List<Product> mockProducts = new List<Product>{
				new Product{
					productId = "coins_tiny",
					priceText = "0.99€",
					currencyCode = "EUR",
				},
				new Product{
					productId = "coins_small",
					priceText = "$4.99",
					currencyCode = "USD",
				},
				new Product{
					productId = "coins_medium",
					priceText = "9.99¥",
					currencyCode = "JPY",
				},
				new Product{
					productId = "coins_large",
					priceText = "$24.99",
					currencyCode = "USD",
				},
				new Product{
					productId = "coins_huge",
					priceText = "$49.99",
					currencyCode = "USD",
				},
				new Product{
					productId = "coins_giant",
					priceText = "₱99.99",
					currencyCode = "PHP",
				}
			};
			
			products.AddRange(mockProducts);
		}
		
		private void ConfigureStubStore(Configuration.ConfigurationBuilder configurationBuilder)
		{
			var products = new List<Product>();
			#if SPIRIT_BUBBLES_CI
			CI_PopulateMockProducts(products);
			#endif
			configurationBuilder.Configure<Alsanor.Services.InAppPurchase.Configuration.IStubStoreConfiguration>()
                                .SetProducts(products);
        }


		private Configuration.ConfigurationBuilder GetStoreConfig(bool forceStubStore = false)
        {
            Configuration.ConfigurationBuilder configurationBuilder = new Configuration.ConfigurationBuilder();
            List<string> productIds =ConfigService.GetConfig<CoinsShopConfig>().displayOrder;
            configurationBuilder.AddConsumableProducts(productIds);
            
            if (Application.isEditor || forceStubStore)
            {
                ConfigureStubStore(configurationBuilder);
            }
            else if(Application.platform == RuntimePlatform.Android)
            {
				configurationBuilder.Configure<Configuration.IGooglePlayConfiguration>()
					.SetPublicKey(SbsEnvironment.GooglePaymentPublicKey);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
				configurationBuilder.Configure<Configuration.IAppleStoreConfiguration>();
            }
            return configurationBuilder;
        }
		
		private void TrackPaymentFunnel(BuyHardCurrencyFlowTrackingData trackingData, string step, string transactionId, string message)
		{
			if(TrackingService != null)
			{
				TrackingService.TrackPaymentFunnel(trackingData, step, transactionId, message);
			}
			else
			{
				SBDebug.LogWarning("Payment funnel without tracking service", "Step: " + step + " " + trackingData);
			}

        }

		private TransactionValidationResult ValidateTransaction(Transaction transaction)
		{
			var sbsPaymentValidation = SBS.PaymentValidation;
            BuyHardCurrencyFlowTrackingData trackingData = null;
            var transactionTrackingData = new Dictionary<string, object>();
            var asyncTrackingDataAquisition = new Async<Unit>(() =>
            {
				if (_pendingOperation != null)
				{
    				trackingData = _pendingOperation.flowTrackingData;
				}
				transactionTrackingData = AddTrackingParametersToTransactionTrackingData(transaction, transaction.trackingData);
				TrackPaymentFunnel(trackingData, "validate_product", transaction.transactionId, string.Empty);
				return Unit.Default;
			});
			asyncTrackingDataAquisition.OnMainThread().RunSynchronously();
			PaymentValidationResult validationResult = PaymentValidationResult.Error;
            switch (transaction.storeId)
            {
                case StoreId.AppleStore:
                    validationResult = sbsPaymentValidation.ValidateAppStoreReceipt(transaction.receiptInBase64, transactionTrackingData, transaction.transactionId, transaction.productId);
                    break;
                case StoreId.GooglePlayStore:
                    validationResult = sbsPaymentValidation.ValidateGooglePlayReceipt(transaction.receiptInBase64, transaction.signature, transactionTrackingData);
                    break;
                case StoreId.UnknownStore:
                    validationResult = Application.isEditor
                        ? PaymentValidationResult.Success
                        : PaymentValidationResult.Failure;
                    break;
            }
			var asyncTrackValidationResult = new Async<Unit>(() =>
			{
				TrackPaymentFunnel(trackingData, "validate_product_result", transaction.transactionId, "" + validationResult);
                return Unit.Default;
			});
			asyncTrackValidationResult.OnMainThread().RunSynchronously();
			switch (validationResult)
            {
                case PaymentValidationResult.AlreadyValidated:
                    return TransactionValidationResult.REVALIDATED;
                case PaymentValidationResult.Success:
                    return TransactionValidationResult.VALID;
                case PaymentValidationResult.Error:
                    return TransactionValidationResult.UNKNOWN;
                case PaymentValidationResult.Failure:
                    return TransactionValidationResult.INVALID;
				default:
					return TransactionValidationResult.UNKNOWN;
			}
		}
	}
}
