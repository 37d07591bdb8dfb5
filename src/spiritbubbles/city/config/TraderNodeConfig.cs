using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A trader exchanges the requested resources and coins for the rewarded ones.
    /// </summary>
    [Serializable]
    public class TraderNodeConfig : BaseCityNodeConfig
    {
        public List<Resource> resourceRequest = new List<Resource>();

        public int coinsRequest;

        public List<Resource> resourceReward = new List<Resource>();

        public int coinsReward;

        /// <summary>
        /// Both getters build a new collection each time.
        /// </summary>
        public ResourceCollection GetResourceRequest()
        {
            return new ResourceCollection(resourceRequest);
        }

        public ResourceCollection GetResourceReward()
        {
            return new ResourceCollection(resourceReward);
        }
    }
}
