using Alsanor.Services.InAppPurchase.Configuration;
using Alsanor.Services.InAppPurchase.Stores;

namespace Alsanor.Services.InAppPurchase
{
    /// <summary>
    /// Sets up purchasing: connects to the configured store and looks up the products. The listener
    /// then gets OnInitialized with the controller to buy through, or OnInitializedFailed.
    /// </summary>
    public static class AlsanorPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            IUnityStore store = CreateStore(builder);
            if (store == null)
            {
                AlsanorPurchasingLoggingUtil.Log("no store for " + builder.configuredStore);
                listener.OnInitializedFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            AlsanorPurchasingLoggingUtil.Log("initializing " + store.GetType().Name + " with " + builder.productIds.Count + " products");
            new PurchasingManager(listener, store).Initialize(builder.productIds);
        }

        /// <summary>
        /// Google Play is the only store; the other configurations have none here.
        /// </summary>
        static IUnityStore CreateStore(ConfigurationBuilder builder)
        {
            if (builder.configuredStore == typeof(IGooglePlayConfiguration))
            {
                return new GooglePlayStore(new AndroidNativeStore(), builder.configuration);
            }
            return null;
        }
    }
}
