/*
 * Receives store events: retrieved products, purchase success, failure or deferral, setup failure,
 * consumed transactions and native log messages with a Unity LogType; IUnityStore.Initialize takes
 * this callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase
{
    public interface IStoreCallback
    {
        void OnProductsRetrieved(List<Product> products);

        void OnPurchaseFailed(PurchaseFailureDescription desc);

        void OnPurchaseSucceeded(Transaction transaction);

        void OnSetupFailed(InitializationFailureReason reason);

        void OnLogNativeMessage(LogType type, string message);

        void OnPurchaseDeferred(string productId);

        void OnTransactionConsumed(string productId);
    }
}
