/*
 * Configuration for a factory node: its name, the resource it produces, its upgrade tiers and
 * where its builders are. It reports itself as a Factory builder type through the
 * builder-dependent interface. The list getters return new lists, so callers can reorder or shrink
 * them without changing the config, though the elements inside are still shared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public class BuilderLocation
    {
        public TierPath tierPath;
    }

    [Serializable]
    public class FactoryUpgradeTier
    {
        public int priceCoins;
        public float resourcesPerMinute;
        public int capacity;
    }

    [Serializable]
    public class FactoryNodeConfig : BaseCityNodeConfig, IBuildersDependentConfig
    {
        public string name;
        public Resource.Type producedResource;

        /// <summary>
        /// A new factory starts with one tier whose price, rate and capacity are all zero.
        /// </summary>
        public List<FactoryUpgradeTier> upgradeTiers = new List<FactoryUpgradeTier>
        {
            new FactoryUpgradeTier()
        };

        public List<BuilderLocation> builders = new List<BuilderLocation>();

        public List<FactoryUpgradeTier> GetUpgradeTiers()
        {
            // This is a shallow copy: editing a returned tier's fields still changes the config.
            return new List<FactoryUpgradeTier>(upgradeTiers);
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
            return BuildingType.Factory;
        }
    }
}
