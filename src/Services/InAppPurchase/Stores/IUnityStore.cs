/*
 * Store backend: Initialize registers an IStoreCallback; other members retrieve products, purchase
 * with a payload, finish and refresh transactions.
 */
namespace Alsanor.Services.InAppPurchase.Stores
{
    public interface IUnityStore
    {
        void FinishTransaction(string productId);

        void Purchase(string productId, string developerPayload);

        void RetrieveProducts(string[] products);

        void Initialize(IStoreCallback callback);

        void RefreshProductsAndTransactions();
    }
}
