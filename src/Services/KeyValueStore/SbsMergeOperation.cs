namespace Alsanor.Services.KeyValueStore
{
    /// <summary>
    /// The type SbsMergeOperationHandler names; no merge goes through it, so it holds nothing.
    /// </summary>
    public class SbsMergeOperation
    {
    }
}
