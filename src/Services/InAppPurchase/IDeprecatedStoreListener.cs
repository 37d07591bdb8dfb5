/*
 * Listener told the product id when a transaction succeeds.
 */
namespace Alsanor.Services.InAppPurchase
{
    public interface IDeprecatedStoreListener
    {
        void OnTransactionSucceeded(string productId);
    }
}
