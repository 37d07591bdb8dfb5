using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A restaurant is built once its builders are collected; building it claims its resource and
    /// coin rewards.
    /// </summary>
    [Serializable]
    public class RestaurantNodeConfig : BaseCityNodeConfig, IBuildersDependentConfig
    {
        public string name;

        public List<Resource> resourceRewards = new List<Resource>();

        public int coinsReward;

        public List<BuilderLocation> builders = new List<BuilderLocation>();

        /// <summary>
        /// Builds a new collection from the rewards each time.
        /// </summary>
        public ResourceCollection GetResourceRewards()
        {
            return new ResourceCollection(resourceRewards);
        }

        public NodePath GetPath()
        {
            return path;
        }

        public List<BuilderLocation> GetBuilders()
        {
            return new List<BuilderLocation>(builders);
        }

        public BuildingType GetBuilderType()
        {
            return BuildingType.Restaurant;
        }
    }
}
