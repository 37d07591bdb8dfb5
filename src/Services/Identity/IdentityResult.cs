/*
 * Identity check outcomes, from no primary identity through verified to several changed variants.
 */
namespace Alsanor.Services.Identity
{
    public enum IdentityResult
    {
        NoPrimaryIdentity,
        IdentityUnverified,
        IdentityVerified,
        IdentityVerifiedFirstTime,
        IdentityChanged,
        IdentityChangedToNew,
        IdentityChangedFromNone
    }
}
