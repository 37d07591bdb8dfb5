using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A roadblock blocks the levels beyond it until its builders are collected and it is cleared.
    /// </summary>
    [Serializable]
    public class RoadblockNodeConfig : BaseCityNodeConfig, IBuildersDependentConfig
    {
        public string name;

        public List<BuilderLocation> builders = new List<BuilderLocation>();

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
            return BuildingType.Roadblock;
        }
    }
}
