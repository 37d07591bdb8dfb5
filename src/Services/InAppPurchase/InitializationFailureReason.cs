/*
 * Setup failure reasons passed to OnInitializedFailed and OnSetupFailed.
 */
namespace Alsanor.Services.InAppPurchase
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }
}
