/*
 * States a purchase transaction can be in, from received through validation to finalized, plus
 * unknown cases.
 */
namespace Alsanor.Services.InAppPurchase.Integration
{
    public enum TransactionState
    {
        RECEIVED,
        VALIDATING,
        VALID,
        INVALID,
        COMPLETED,
        FINALIZED,
        UNKNOWN,
        UNEXPECTED_REVALIDATION,
        VALIDATION_UNKNOWN
    }
}
