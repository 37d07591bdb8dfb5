/*
 * Purchase failure reasons with implicit values, so PurchasingUnavailable is 0 and inserting a
 * member renumbers every later one.
 */
namespace Alsanor.Services.InAppPurchase
{
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        UnknownTransaction,
        Unknown,
        ServerSideValidationFailedTryAgainLater
    }
}
