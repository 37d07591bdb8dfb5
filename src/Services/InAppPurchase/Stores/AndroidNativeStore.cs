/*
 * Wraps the static PlayStore plugin calls behind IAndroidNativeStore, so GooglePlayStore only
 * talks to the interface. Results such as purchases do not come back from these calls: the plugin
 * reports them to the companion object whose name Initialize passes. The product query is polled
 * through GetProductQueryState, which turns the plugin's state into GooglePlayStore's own
 * QueryState.
 */
using AppStore;

namespace Alsanor.Services.InAppPurchase.Stores
{
    /// <summary>
    /// The calls into the device's billing plugin. Its answers come as messages to the companion
    /// object named in Initialize.
    /// </summary>
    internal class AndroidNativeStore : IAndroidNativeStore
    {
        public void Initialize(string[] productIds, string companionGameObjectName, string publicKey)
        {
            PlayStore.Initialize(productIds, companionGameObjectName, publicKey);
        }

        public GooglePlayStore.QueryState GetProductQueryState()
        {
            switch (PlayStore.GetProductQueryState())
            {
                case PlayStore.QueryState.Querying:
                    return GooglePlayStore.QueryState.Querying;
                case PlayStore.QueryState.Ready:
                    return GooglePlayStore.QueryState.Ready;
                case PlayStore.QueryState.Failed:
                    return GooglePlayStore.QueryState.Failed;
                // Any plugin state other than the three above maps to NotStarted, which
                // WaitForProducts treats as still waiting and keeps polling.
                default:
                    return GooglePlayStore.QueryState.NotStarted;
            }
        }

        public string GetProductData(string productId)
        {
            return PlayStore.GetProductData(productId);
        }

        public void MakePurchase(string productId)
        {
            PlayStore.MakePurchase(productId);
        }

        public void ConsumePurchase(string productId)
        {
            PlayStore.ConsumePurchase(productId);
        }

        public void RefreshProductsAndTransactions()
        {
            PlayStore.RefreshProductsAndTransactions();
        }

        public void SetForceInfoLog(bool status)
        {
            PlayStore.SetForceInfoLog(status);
        }

        public void SetRelayLoggingToUnity(bool status)
        {
            PlayStore.SetRelayLoggingToUnity(status);
        }
    }
}
