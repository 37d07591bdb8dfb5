/*
 * Android store bridge: Initialize takes product ids, a companion GameObject name and a public
 * key; other members buy, consume and query products by id, report query state, refresh and toggle
 * logging.
 */
namespace Alsanor.Services.InAppPurchase.Stores
{
    public interface IAndroidNativeStore
    {
        void ConsumePurchase(string productId);

        void MakePurchase(string productId);

        void Initialize(string[] productIds, string companionGameObjectName, string publicKey);

        GooglePlayStore.QueryState GetProductQueryState();

        string GetProductData(string productId);

        void SetForceInfoLog(bool status);

        void RefreshProductsAndTransactions();

        void SetRelayLoggingToUnity(bool status);
    }
}
