/*
 * Supplies an Id and reports authentication through an AuthenticationResultHandler callback
 * instead of a return value.
 */
namespace Alsanor.Services.Identity
{
    public interface IIdentityProvider
    {
        string Id { get; }

        void Authenticate(AuthenticationResultHandler resultHandler);
    }
}
