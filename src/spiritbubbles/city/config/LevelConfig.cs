/*
 * Configuration for a level node: its objective, background id and ordered tiers. Each tier names
 * a level definition, an optional builder reward given as a building type and path, and resource
 * rewards. Those rewards map a resource type to a bubble color group with a per-bubble amount.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public class ResourceColorGroupMapping
    {
        public Resource.Type resourceType;

        public ColorGroup colorGroup;

        public float resourcesPerDroppedBubble;
    }

    [Serializable]
    public class ResourceRewards
    {
        public List<ResourceColorGroupMapping> mappings = new List<ResourceColorGroupMapping>();
    }

    [Serializable]
    public class BuilderTierConfig
    {
        public BuildingType type;
        public NodePath buildingPath;
    }

    [Serializable]
    public class LevelTierConfig
    {
        public string levelDefinitionName;
        public BuilderTierConfig builder;
        /// <summary>
        /// Initialised so a new tier starts with an empty mapping list rather than a null one.
        /// </summary>
        public ResourceRewards resourceRewards = new ResourceRewards();
    }

    /// <summary>
    /// Configuration class for one level, or episode (in terms of UI text and icons)
    /// </summary>
    [Serializable]
    public class LevelNodeConfig : BaseCityNodeConfig
    {
        public ObjectiveType objectiveType;
        public string backgroundId;
        public List<LevelTierConfig> tiers = new List<LevelTierConfig>();
    }
}
