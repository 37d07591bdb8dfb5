/*
 * Returned by ProcessPurchase: Complete (0) or Pending (1).
 */
namespace Alsanor.Services.InAppPurchase
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}
