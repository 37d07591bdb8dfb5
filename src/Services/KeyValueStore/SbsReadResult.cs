using Alsanor.Services.Core.Data;

namespace Alsanor.Services.KeyValueStore
{
    /// <summary>
    ///     A struct containing the result of a read operation.
    ///     This object is returned by the <code>SbsKVSClient.Read()</code> method,
    ///     and holds both the data that was read and its ETag.
    ///     It is the basic unit of the SDK as it contains the ETag as well as the <see cref="ISbsData"/>.
    /// </summary>
    public struct SbsReadResult
    {
        /// <summary>
        ///     The data that the read operation retrieved
        /// </summary>
        public ISbsData Data;

        /// <summary>
        ///     The ETag for the data just read.
        ///     It represents the version of the object the Server holds for that specific entry
        /// </summary>
        public string ETag;
    }
}
