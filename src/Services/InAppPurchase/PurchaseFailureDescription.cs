namespace Alsanor.Services.InAppPurchase
{
    /// <summary>
    /// A failed purchase as a store reports it, by product id.
    /// </summary>
    public class PurchaseFailureDescription
    {
        public readonly string productId;
        public readonly PurchaseFailureReason reason;
        public readonly string message;

        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message)
        {
            this.productId = productId;
            this.reason = reason;
            this.message = message;
        }
    }
}
