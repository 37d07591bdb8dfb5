/*
 * Carries the store's transaction to the listener's ProcessPurchase, whose answer decides whether
 * it is finished.
 */
namespace Alsanor.Services.InAppPurchase
{
    public class PurchaseEventArgs
    {
        public readonly Transaction transaction;

        public PurchaseEventArgs(Transaction transaction)
        {
            this.transaction = transaction;
        }
    }
}
