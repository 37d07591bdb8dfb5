/*
 * App-facing listener for store setup and purchases: OnInitialized hands over the
 * IStoreController, and ProcessPurchase answers each purchase with Complete or Pending.
 */
using UnityEngine;

namespace Alsanor.Services.InAppPurchase
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);

        void OnInitializedFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(PurchaseFailedEventArgs e);

        void OnLogNativeMessage(LogType type, string message);

        void OnPurchaseDeferred(string productId);
    }
}
