/*
 * Lower-case store names, ios and google, which ToString yields exactly as written.
 */
namespace Alsanor.Services.Payment
{
    public enum PaymentValidationStores
    {
        ios,
        google
    }
}
