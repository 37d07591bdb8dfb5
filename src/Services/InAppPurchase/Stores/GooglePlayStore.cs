/*
 * Runs the Google Play side of purchasing. Initialize stores the callback and creates a persistent
 * companion object; RetrieveProducts then configures and starts the plugin and polls its product
 * query once per frame on that companion. When the query is ready, every requested id that has
 * product data becomes a Product, the list goes to the callback, and a refresh follows. Purchases
 * and failures arrive as JSON from the plugin through the companion and are turned into a
 * Transaction or a PurchaseFailureDescription for the callback. Finishing a transaction consumes
 * it at the plugin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Alsanor.LitJSON;
using Alsanor.Services.InAppPurchase.Configuration;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase.Stores
{
    /// <summary>
    /// Google Play through the device's billing plugin. The plugin reports by messages to a companion
    /// object; once the product query is done, the purchases not yet finished are handed over again.
    /// </summary>
    public class GooglePlayStore : IUnityStore
    {
        public enum QueryState
        {
            NotStarted,
            Querying,
            Ready,
            Failed
        }

        /// <summary>
        /// The plugin is given this name in RetrieveProducts and sends its messages to the object
        /// with this name, so both must match.
        /// </summary>
        const string COMPANION_NAME = "AlsanorPurchasingGooglePlay";

        /// <summary>
        /// Static, so only one companion exists across store instances; a new Initialize destroys
        /// the previous one before making its own.
        /// </summary>
        static GooglePlayStoreCompanion _companion;

        readonly IAndroidNativeStore _native;
        readonly StoreConfiguration _configuration;
        IStoreCallback _callback;

        internal GooglePlayStore(IAndroidNativeStore native, StoreConfiguration configuration)
        {
            _native = native;
            _configuration = configuration;
        }

        /// <summary>
        /// Must run before RetrieveProducts, which starts its coroutine on _companion.
        /// </summary>
        public void Initialize(IStoreCallback callback)
        {
            _callback = callback;
            if (_companion != null)
            {
                UnityEngine.Object.Destroy(_companion.gameObject);
            }
            var companionObject = new GameObject(COMPANION_NAME);
            // Keeps the companion alive across scene loads so plugin messages still find it.
            UnityEngine.Object.DontDestroyOnLoad(companionObject);
            _companion = companionObject.AddComponent<GooglePlayStoreCompanion>();
            _companion.store = this;
        }

        public void RetrieveProducts(string[] products)
        {
            // Info logging is forced when either the configuration or the global verbose flag asks
            // for it.
            _native.SetForceInfoLog(_configuration.verboseLogging || AlsanorPurchasingLoggingUtil.VerboseLogging);
            _native.SetRelayLoggingToUnity(_configuration.relayLoggingToUnity);
            _native.Initialize(products, COMPANION_NAME, _configuration.googlePlayPublicKey);
            _companion.StartCoroutine(WaitForProducts(products));
        }

        public void Purchase(string productId, string developerPayload)
        {
            _native.MakePurchase(productId);
        }

        public void FinishTransaction(string productId)
        {
            _native.ConsumePurchase(productId);
        }

        public void RefreshProductsAndTransactions()
        {
            _native.RefreshProductsAndTransactions();
        }

        IEnumerator WaitForProducts(string[] productIds)
        {
            QueryState state;
            // Waits one frame per check until the query leaves NotStarted and Querying.
            while ((state = _native.GetProductQueryState()) == QueryState.Querying || state == QueryState.NotStarted)
            {
                yield return null;
            }
            if (state == QueryState.Failed)
            {
                _callback.OnSetupFailed(InitializationFailureReason.PurchasingUnavailable);
                yield break;
            }
            var products = new List<Product>();
            foreach (var productId in productIds)
            {
                // Ids the plugin has no data for parse to null and are left out, so the list can
                // be shorter than the request or empty.
                var data = JsonMapper.ToObject<ProductData>(_native.GetProductData(productId));
                if (data == null)
                {
                    AlsanorPurchasingLoggingUtil.Log("Google Play has no product " + productId);
                    continue;
                }
                products.Add(new Product { productId = data.productId, priceText = data.price, currencyCode = data.price_currency_code });
            }
            // The refresh runs after the products are delivered, which hands purchases not yet
            // finished over again.
            _callback.OnProductsRetrieved(products);
            _native.RefreshProductsAndTransactions();
        }

        internal void OnPurchaseSucceeded(string json)
        {
            var purchase = JsonMapper.ToObject<PurchaseMessage>(json);
            // The raw purchaseData is UTF-8 encoded and then Base64 encoded; for example "ab"
            // becomes the bytes 0x61 0x62 and then "YWI=".
            _callback.OnPurchaseSucceeded(new Transaction
            {
                productId = purchase.productId,
                transactionId = purchase.orderId,
                receiptInBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(purchase.purchaseData)),
                signature = purchase.signature,
                storeId = StoreId.GooglePlayStore
            });
        }

        internal void OnPurchaseFailed(string json)
        {
            var failure = JsonMapper.ToObject<FailureMessage>(json);
            PurchaseFailureReason reason;
            // A reason string that does not parse, including a missing one, becomes Unknown.
            if (!Enum.TryParse(failure.reason, out reason))
            {
                reason = PurchaseFailureReason.Unknown;
            }
            _callback.OnPurchaseFailed(new PurchaseFailureDescription(failure.productId, reason, failure.message));
        }

        /// <summary>
        /// The field names match the JSON keys the plugin sends, so JsonMapper can fill them.
        /// </summary>
        class ProductData
        {
            public string productId;
            public string price;
            public string price_currency_code;
        }

        class PurchaseMessage
        {
            public string productId;
            public string orderId;
            public string purchaseData;
            public string signature;
        }

        class FailureMessage
        {
            public string productId;
            public string reason;
            public string message;
        }
    }

    /// <summary>
    /// The object the billing plugin sends its messages to.
    /// </summary>
    internal class GooglePlayStoreCompanion : MonoBehaviour
    {
        /// <summary>
        /// Set in code by Initialize, so Unity does not serialize the reference.
        /// </summary>
        [NonSerialized]
        public GooglePlayStore store;

        /// <summary>
        /// Called by name through the plugin's messages, so the method names must stay as they are.
        /// </summary>
        void OnPurchaseSucceeded(string json)
        {
            store.OnPurchaseSucceeded(json);
        }

        void OnPurchaseFailed(string json)
        {
            store.OnPurchaseFailed(json);
        }
    }
}
