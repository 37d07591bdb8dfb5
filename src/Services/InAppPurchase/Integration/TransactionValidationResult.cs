/*
 * Validation outcomes; VALID is 0 and therefore the default.
 */
namespace Alsanor.Services.InAppPurchase.Integration
{
    public enum TransactionValidationResult
    {
        VALID,
        INVALID,
        REVALIDATED,
        UNKNOWN
    }
}
