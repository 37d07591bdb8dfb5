/*
 * Starts purchases by Product or by product id, confirms pending purchases, re-fetches products
 * and transactions, and exposes a settable product list.
 */
using System.Collections.Generic;

namespace Alsanor.Services.InAppPurchase
{
    public interface IStoreController
    {
        void InitiatePurchase(Product product);

        void InitiatePurchase(string productId);

        void ConfirmPendingPurchase(Product product);

        void ReinitializeProductsAndTransactions();

        List<Product> Products { get; set; }
    }
}
