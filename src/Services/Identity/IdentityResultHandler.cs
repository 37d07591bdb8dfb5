/*
 * Callback that receives either an IdentityResult or an IdentityConflict.
 */
using Alsanor.Lambda.Control.Monad;

namespace Alsanor.Services.Identity
{
    public delegate void IdentityResultHandler(Either<IdentityResult, IdentityConflict> result);
}
