using Alsanor.Services.Core.Data;

namespace Alsanor.Services.KeyValueStore
{
    /// <summary>
    /// Gets the local data and the data of the server and merges it together
    /// </summary>
    /// <returns>The merged data as ISbsData</returns>
    /// <param name="myData">data which represents our data</param>
    /// <param name="serverData">data which represents the server data</param>
    public delegate ISbsData SbsMergeHandler(ISbsData myData, ISbsData serverData);
}
