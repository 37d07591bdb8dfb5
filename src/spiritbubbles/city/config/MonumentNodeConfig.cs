/*
 * A monument node with a name and a rebuild price. Each call to GetBuildPrice wraps the price list
 * in a new ResourceCollection.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public class MonumentNodeConfig : BaseCityNodeConfig
    {
        public string name;

        public List<Resource> rebuildPrice = new List<Resource>();

        public ResourceCollection GetBuildPrice()
        {
            return new ResourceCollection(rebuildPrice);
        }
    }
}
