/*
 * Connects the game and the store. The game calls Initialize, then buys and confirms purchases
 * through this object; the store reports products, purchases and failures back to it, and it
 * relays them to the listener. Initialize registers this object as the store's callback before
 * asking for products. The first product list decides, once only, whether the listener hears
 * OnInitialized or OnInitializedFailed. Products holds the latest list and turns a failure's
 * product id back into a Product. A purchase the listener answers with Complete is finished at
 * once; any other answer leaves it for ConfirmPendingPurchase.
 */
using System.Collections.Generic;
using Alsanor.Services.InAppPurchase.Stores;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase
{
    /// <summary>
    /// Sits between the store and the listener: the controller the game buys through, and the
    /// callback the store reports to. A purchase the listener completes is finished at the store.
    /// </summary>
    internal class PurchasingManager : IStoreController, IStoreCallback
    {
        readonly IStoreListener _listener;
        readonly IUnityStore _store;
        bool _isInitialized;

        public List<Product> Products { get; set; }

        public PurchasingManager(IStoreListener listener, IUnityStore store)
        {
            _listener = listener;
            _store = store;
            Products = new List<Product>();
        }

        public void Initialize(List<string> productIds)
        {
            // The store must hold this callback before products are requested, because their
            // answer arrives through it.
            _store.Initialize(this);
            _store.RetrieveProducts(productIds.ToArray());
        }

        public void InitiatePurchase(Product product)
        {
            InitiatePurchase(product.productId);
        }

        /// <summary>
        /// The store answers later, with a purchase or a failure.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            AlsanorPurchasingLoggingUtil.Log("purchase of " + productId);
            // The payload is null, and GooglePlayStore.Purchase does not use it.
            _store.Purchase(productId, null);
        }

        public void ConfirmPendingPurchase(Product product)
        {
            _store.FinishTransaction(product.productId);
        }

        public void ReinitializeProductsAndTransactions()
        {
            _store.RefreshProductsAndTransactions();
        }

        public void OnProductsRetrieved(List<Product> products)
        {
            Products = products;
            AlsanorPurchasingLoggingUtil.Log(products.Count + " products retrieved");
            // Only the first list, or a setup failure, settles initialization; later lists just
            // replace Products. An empty first list, such as when none of the requested ids is
            // known, reports NoProductsAvailable.
            if (_isInitialized)
            {
                return;
            }
            _isInitialized = true;
            if (products.Count == 0)
            {
                _listener.OnInitializedFailed(InitializationFailureReason.NoProductsAvailable);
            }
            else
            {
                _listener.OnInitialized(this);
            }
        }

        public void OnPurchaseSucceeded(Transaction transaction)
        {
            AlsanorPurchasingLoggingUtil.Log("purchase of " + transaction.productId + " received, transaction " + transaction.transactionId);
            if (_listener.ProcessPurchase(new PurchaseEventArgs(transaction)) == PurchaseProcessingResult.Complete)
            {
                // Any result other than Complete leaves the transaction open until
                // ConfirmPendingPurchase finishes it by product id.
                _store.FinishTransaction(transaction.productId);
            }
        }

        public void OnPurchaseFailed(PurchaseFailureDescription desc)
        {
            AlsanorPurchasingLoggingUtil.Log("purchase of " + desc.productId + " failed: " + desc.reason + " " + desc.message);
            // An id missing from Products still yields a Product carrying only that id, with no
            // price, so the listener never gets a null product.
            var product = Products.Find(p => p.productId == desc.productId) ?? new Product { productId = desc.productId };
            _listener.OnPurchaseFailed(new PurchaseFailedEventArgs(product, desc.reason, desc.message));
        }

        public void OnSetupFailed(InitializationFailureReason reason)
        {
            // Marking initialized here keeps a later product list from also calling OnInitialized.
            _isInitialized = true;
            _listener.OnInitializedFailed(reason);
        }

        public void OnLogNativeMessage(LogType type, string message)
        {
            _listener.OnLogNativeMessage(type, message);
        }

        public void OnPurchaseDeferred(string productId)
        {
            _listener.OnPurchaseDeferred(productId);
        }

        public void OnTransactionConsumed(string productId)
        {
            // Only logs; nothing else depends on this report.
            AlsanorPurchasingLoggingUtil.Log("transaction of " + productId + " consumed");
        }
    }
}
