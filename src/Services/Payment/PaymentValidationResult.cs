/*
 * Receipt validation outcomes: Success, Failure, Error or AlreadyValidated.
 */
namespace Alsanor.Services.Payment
{
    public enum PaymentValidationResult
    {
        Success,
        Failure,
        Error,
        AlreadyValidated
    }
}
