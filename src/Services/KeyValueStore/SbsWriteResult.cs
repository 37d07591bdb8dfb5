using Alsanor.Services.Core.Data;

namespace Alsanor.Services.KeyValueStore
{
    /// <summary>
    ///     A struct containing the result of a write operation.
    ///     This object is returned by the <code>SbsKVSClient.Write()</code> method,
    ///     and holds the data that was written excepting the case when the write operation is overriden
    ///     by a change in the documents ETag on the server.
    ///     <para>
    ///     In that case your data is merged together with the data sitting on the server and returned via <see cref="MergedSbsData"/>.
    ///     Your merged <see cref="MergedSbsData"/> is automatically written back to the server using the ETag received from the Server.
    ///     (Client's ETags don't necessarily correspond to the ones of the Serverside)
    ///    </para>
    ///    <para>
    ///     You can use your own merge procedures using <see cref="SbsMergeHandler"/>
    ///    </para>
    /// </summary>
    public struct SbsWriteResult
    {
        /// <summary>
        ///     Tells you if the write operation was successful
        /// </summary>
        public bool Success;

        /// <summary>
        ///     In case of an ongoing ETag change and a succesfull merge this should contain the merged data.
        /// </summary>
        public ISbsData MergedSbsData;

        /// <summary>
        ///     The ETag for the operation.
        ///     It represents the version of the object the Server holds for that specific entry
        /// </summary>
        public string ETag;
    }
}
