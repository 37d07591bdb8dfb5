namespace Alsanor.Services.Identity
{
    /// <summary>
    /// The set of identities a state is associated with, as IStateProvider takes it.
    /// </summary>
    public class PassBook
    {
    }
}
