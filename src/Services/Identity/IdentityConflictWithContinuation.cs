namespace Alsanor.Services.Identity
{
    /// <summary>
    /// A conflict that IStateProvider hands back so the caller can resolve it and go on.
    /// </summary>
    public class IdentityConflictWithContinuation : IdentityConflict
    {
    }
}
