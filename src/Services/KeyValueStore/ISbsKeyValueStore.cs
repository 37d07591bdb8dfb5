using Promises;

namespace Alsanor.Services.KeyValueStore
{
    /// <summary>
    /// The signed-in user's buckets on the backend. The promises settle on a later frame; a write
    /// whose ETag went stale is merged through the merge handler and written again.
    /// </summary>
    public interface ISbsKeyValueStore
    {
        Promise<SbsReadResult> ReadFromBucketAsync(string bucket);

        Promise<SbsWriteResult> WriteJsonToBucketAsync(string bucket, string json, int formatVersion, SbsMergeHandler mergeHandler);
    }
}
