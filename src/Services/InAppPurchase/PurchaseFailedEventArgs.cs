/*
 * Hands a failed purchase to the listener with the store's reason and message. The product may
 * carry only its id when the store's product list does not have it.
 */
namespace Alsanor.Services.InAppPurchase
{
    public class PurchaseFailedEventArgs
    {
        public readonly Product purchasedProduct;
        public readonly PurchaseFailureReason reason;
        public readonly string message;

        public PurchaseFailedEventArgs(Product purchasedProduct, PurchaseFailureReason reason, string message)
        {
            this.purchasedProduct = purchasedProduct;
            this.reason = reason;
            this.message = message;
        }
    }
}
