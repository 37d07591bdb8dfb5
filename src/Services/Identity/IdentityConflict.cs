namespace Alsanor.Services.Identity
{
    /// <summary>
    /// An association that clashes with one already made (see ConflictType).
    /// </summary>
    public class IdentityConflict
    {
    }
}
