/*
 * Callback that receives one SbsMergeOperation.
 */
namespace Alsanor.Services.KeyValueStore
{
    public delegate void SbsMergeOperationHandler(SbsMergeOperation mergeOperation);
}
