/*
 * Callback that receives an authentication outcome as a Maybe of Identity.
 */
using Alsanor.Lambda.Control.Monad;

namespace Alsanor.Services.Identity
{
    public delegate void AuthenticationResultHandler(Maybe<Identity> identity);
}
