using Alsanor.Services.Core.Data;

namespace Alsanor.Services.KeyValueStore
{
    /// <summary>
    /// One merge of a write that met newer data on the server: the handler sets mergedData.
    /// </summary>
    public class SbsMergeOperation
    {
        public ISbsData myData;
        public ISbsData serverData;
        public ISbsData mergedData;
    }
}
