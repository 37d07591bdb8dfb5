namespace Alsanor.Services.Identity
{
    /// <summary>
    /// An identity that an IIdentityProvider authenticated; the game names it only in the identity
    /// interfaces and delegates.
    /// </summary>
    public class Identity
    {
    }
}
