/*
 * Answers queries about the city by combining its static config with the player's progress: which
 * levels are unlocked, which tiers are beaten, which one-time rewards come next, and which
 * buildings and builders are at each path. Setup must run before any other call, because every
 * method reads the objects it stores. Changes to progress go through ModifyCity, which runs a
 * transaction and then clears the cached resource totals so that later GetResources calls see the
 * change. Most queries look up a NodePath in the config and then in the progress, where a null
 * progress record means a level was never beaten or a building was never built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.application;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    public class CityModel
    {
        /// <summary>
        /// Set only in Setup; callers read it but cannot replace it.
        /// </summary>
        public CityConfig cityConfig { get; private set; }

        private CityProgress _cityProgress;
        private TutorialsProgress _tutorialsProgress;
        private BalancingGeneralConfig _balancingGeneralConfig;

        /// <summary>
        /// Must be called before any query, since every field stays null until then and each method
        /// reads these fields without a null check.
        /// </summary>
        public void Setup(CityConfig cityConfig, CityProgress cityProgress, TutorialsProgress tutorialsProgress, BalancingGeneralConfig balancingGeneralConfig)
        {
            this.cityConfig = cityConfig;
            this._cityProgress = cityProgress;
            this._tutorialsProgress = tutorialsProgress;
            this._balancingGeneralConfig = balancingGeneralConfig;
        }

        /// <summary>
        /// The transaction changes progress directly, so the resource cache is invalidated
        /// afterwards; without that step GetResources could return totals from before the change.
        /// </summary>
        public void ModifyCity(BaseCityTransaction transaction, Dictionary<string, object> trackingData)
        {
            transaction.Execute(cityConfig, _cityProgress, trackingData);
            _cityProgress.InvalidateCachedResources();
        }

        public ResourceCollection GetResources()
        {
            return _cityProgress.GetResources();
        }

        public CityBranchRootConfig GetBranchRootConfig(int branch)
        {
            // Returns the first branch root whose branch number matches, or null when the config
            // has none for it.
            return cityConfig.branchRoots.Find((rootConfig) => rootConfig.branch == branch);
        }

        public bool IsLevelUnlocked(NodePath nodePath)
        {
            // Level 1 which is main branch is always unlocked
            if (nodePath.IsOnTheMainBranch() && nodePath.level == 1)
            {
                return true;
            }

            // Unlock state depends only on the parent node, as given by the config's parent lookup
            // for this path.
            NodePath nodePathParent = cityConfig.GetParentToNode(nodePath);

            BaseCityNodeConfig blocker = GetBlockingNodeAt(nodePathParent);
            // There is a blocker before this level
            if (blocker != null)
            {
                if (!IsBuildingBuilt(nodePathParent))
                {
                    // If the blocker is not built yet, the level it blocks stays locked.
                    return false;
                }
            }

            // The parent level has been beaten
            return _cityProgress.GetLevelProgress(nodePathParent) != null;
        }

        /// <summary>
        /// Returns 0 for a level that has no progress, otherwise the highest beaten tier stored in
        /// progress.
        /// </summary>
        public int GetTiersBeaten(NodePath nodePath)
        {
            LevelProgress levelProgress = _cityProgress.GetLevelProgress(nodePath);
            return levelProgress == null ? 0 : levelProgress.highestBeatenTier;
        }

        /// <summary>
        /// Tiers are numbered from 1, and the result is the next tier to play, capped at the tier
        /// count. Example: with 3 tiers and tier 1 beaten it returns 2; with all 3 beaten it stays
        /// at 3; with no progress it returns 1.
        /// </summary>
        public int GetCurrentTier(NodePath nodePath)
        {
            LevelNodeConfig levelNodeConfig = cityConfig.GetLevelNodeConfig(nodePath);
            LevelProgress levelProgress = _cityProgress.GetLevelProgress(nodePath);

            int tierCount = levelNodeConfig.tiers.Count;

            if (levelProgress == null)
            {
                return 1;
            }

            return Mathf.Min(levelProgress.highestBeatenTier + 1, tierCount);
        }

        /// <summary>
        /// True only when the highest beaten tier equals the tier count exactly; a level with no
        /// progress gives false.
        /// </summary>
        public bool GetIfAllTiersAreBeaten(NodePath nodePath)
        {
            LevelNodeConfig levelNodeConfig = cityConfig.GetLevelNodeConfig(nodePath);
            LevelProgress levelProgress = _cityProgress.GetLevelProgress(nodePath);

            int tierCount = levelNodeConfig.tiers.Count;

            if (levelProgress == null)
            {
                return false;
            }
            else
            {
                return levelProgress.highestBeatenTier == tierCount;
            }
        }

        /// <summary>
        /// Picks the tier whose one-time rewards the next win would grant, or null when there are
        /// none. Example with 3 tiers: no progress gives tier 1 rewards, tier 2 beaten gives tier 3
        /// rewards, and all 3 beaten gives null. Without the MultipleTiers feature, a level beaten
        /// at tier 1 gives null, so tier 2 rewards are offered only once that feature is unlocked.
        /// </summary>
        public LevelTierRewards GetPotentialOneTimeRewards(NodePath nodePath)
        {
            LevelProgress levelProgress = _cityProgress.GetLevelProgress(nodePath);
            bool isMultipleTiersUnlocked = IsFeatureUnlocked(GameFeatureType.MultipleTiers);
            bool allTiersBeaten = GetIfAllTiersAreBeaten(nodePath);

            if (levelProgress == null)
            {
                // New level
                return _balancingGeneralConfig.GetOneTimeRewardsByTier(1);
            }
            else if (allTiersBeaten)
            {
                // All tiers are already beaten
                return null;
            }
            else if (!isMultipleTiersUnlocked && levelProgress.highestBeatenTier == 1)
            {
                return null;
            }
            else
            {
                // New tier
                return _balancingGeneralConfig.GetOneTimeRewardsByTier(levelProgress.highestBeatenTier + 1);
            }
        }

        /**
         * Gets the last level in the main branch that the player has opened.
         */
        public NodePath GetLastOpenMainBranchLevelPath()
        {
            // Starts from a default NodePath and keeps the unlocked main-branch node with the
            // highest level; if no node qualifies, the default path is returned as it is.
            NodePath lastOpenMainBranchLevelPath = new NodePath();
            foreach (var levelNodeConfig in cityConfig.levelNodes)
            {
                // IsLevelUnlocked runs for every main-branch node, so the cost grows with the
                // number of level nodes.
                if (levelNodeConfig.path.IsOnTheMainBranch() &&
                    IsLevelUnlocked(levelNodeConfig.path) &&
                    levelNodeConfig.path.level > lastOpenMainBranchLevelPath.level
                    )
                {
                    lastOpenMainBranchLevelPath = levelNodeConfig.path;
                }
            }

            return lastOpenMainBranchLevelPath;
        }

        public BuildingProgress GetBuildingProgress(NodePath nodePath)
        {
            return _cityProgress.GetBuildingProgress(nodePath);
        }

        public bool IsBuildingUnlocked(NodePath nodePath)
        {
            // A building counts as unlocked once the level at the same path has a progress record.
            return _cityProgress.GetLevelProgress(nodePath) != null;
        }

        public bool IsBuildingBuilt(NodePath nodePath)
        {
            // A building counts as built once a building progress record exists for its path.
            return _cityProgress.GetBuildingProgress(nodePath) != null;
        }

        public bool IsBuildingEndOfCity(NodePath nodePath)
        {
            // Only a main-branch monument can end the city.
            if (nodePath.branch != BranchConstants.MAIN_BRANCH)
            {
                return false;
            }

            // Any monument at a higher level, on any branch, means this node is not the last one.
            // Example: with monuments at main-branch levels 5 and 10, level 10 gives true and
            // level 5 gives false.
            foreach (MonumentNodeConfig cnf in cityConfig.monuments)
            {
                if (cnf.path.level > nodePath.level)
                {
                    return false;
                }
            }

            return cityConfig.GetMonumentNodeConfig(nodePath) != null;
        }

        /**
         * Returns the CityNodeConfig that blocks all levels beyond this one
         */
        public BaseCityNodeConfig GetBlockingNodeAt(NodePath nodePath)
        {
            // A monument takes precedence over a roadblock at the same path; the result is null
            // when neither exists there.
            MonumentNodeConfig monumentNodeConfig = cityConfig.GetMonumentNodeConfig(nodePath);
            if (monumentNodeConfig != null)
            {
                return monumentNodeConfig;
            }

            return cityConfig.GetRoadblockNodeConfig(nodePath);
        }

        public IBuildersDependentConfig GetBuildersDependentNodeAt(NodePath nodePath)
        {
            // Checks for a restaurant, then a roadblock, then a factory, and the first one found
            // wins; the factory lookup's result, which may be null, is returned last.
            RestaurantNodeConfig restaurantNodeConfig = cityConfig.GetRestaurantNodeConfig(nodePath);
            if (restaurantNodeConfig != null)
            {
                return restaurantNodeConfig;
            }

            RoadblockNodeConfig roadblockNodeConfig = cityConfig.GetRoadblockNodeConfig(nodePath);
            if (roadblockNodeConfig != null)
            {
                return roadblockNodeConfig;
            }
            else
            {
                return cityConfig.GetFactoryNodeConfig(nodePath);
            }
        }

        public BuildingType GetBuildingType(NodePath nodePath)
        {
            // Checks the building kinds in a fixed order, so if the config puts two kinds at one
            // path, the one earlier in this chain is reported.
            if (cityConfig.GetMonumentNodeConfig(nodePath) != null)
            {
                return BuildingType.Monument;
            }
            else if (cityConfig.GetRestaurantNodeConfig(nodePath) != null)
            {
                return BuildingType.Restaurant;
            }
            else if (cityConfig.GetRoadblockNodeConfig(nodePath) != null)
            {
                return BuildingType.Roadblock;
            }
            else if (cityConfig.GetTraderNodeConfig(nodePath) != null)
            {
                return BuildingType.Trader;
            } else if (cityConfig.GetFactoryNodeConfig(nodePath) != null)
            {
                return BuildingType.Factory;
            }

            return BuildingType.None;

        }

        public List<NodePath> GetBuildingsPaths()
        {
            // Collects paths in the order monuments, restaurants, roadblocks, traders, factories;
            // a path listed under more than one kind appears more than once.
            var pathList = new List<NodePath>();
            pathList.AddRange(cityConfig.monuments.ConvertAll((config) => config.path));
            pathList.AddRange(cityConfig.restaurants.ConvertAll((config) => config.path));
            pathList.AddRange(cityConfig.roadblocks.ConvertAll((config) => config.path));
            pathList.AddRange(cityConfig.traders.ConvertAll((config) => config.path));
            pathList.AddRange(cityConfig.factories.ConvertAll((config) => config.path));
            return pathList;
        }

        public BuilderTierConfig GetUncollectedBuilder(NodePath nodePath)
        {
            LevelNodeConfig levelNodeConfig = cityConfig.GetLevelNodeConfig(nodePath);
            // Scans tiers from 1 upward and returns the first builder not yet won. Example: with
            // builders on tiers 2 and 3 and one tier beaten, it returns the tier 2 builder.
            for (int tier = 1; tier <= levelNodeConfig.tiers.Count; tier++)
            {
                TierPath tierPath = new TierPath(nodePath, tier);
                BuilderTierConfig builder = GetUncollectedBuilderAtTier(tierPath);
                if (builder != null)
                {
                    return builder;
                }
            }
            return null;
        }

        public BuilderTierConfig GetUncollectedBuilderAtTier(TierPath tierPath)
        {
            int tiersBeaten = GetTiersBeaten(tierPath.nodePath);
            LevelNodeConfig levelNodeConfig = cityConfig.GetLevelNodeConfig(tierPath.nodePath);
            // The tier is 1-based, so tier - 1 is its index in the list.
            BuilderTierConfig builder = levelNodeConfig.tiers[tierPath.tier - 1].builder;
            // A builder counts as uncollected only while its tier is above the highest beaten
            // tier; a null builder or one of type None counts as absent.
            if (builder != null && builder.type != BuildingType.None && tierPath.tier > tiersBeaten)
            {
                return builder;
            }

            return null;
        }

        public int GetAmountOfBuildersCollectedForBuilding(NodePath nodePath)
        {
            int amountBuilders = 0;
            // Each required builder location whose tier has no uncollected builder counts as
            // collected, which includes locations with no builder configured at all.
            IBuildersDependentConfig config = GetBuilderDependentConfig(nodePath);
            if (config != null)
            {
                foreach (BuilderLocation builderLocation in config.GetBuilders())
                {
                    // A builder location stores only an index and a tier, so the node path is
                    // rebuilt from the building's own city and branch.
                    TierPath tierPath = new TierPath(new NodePath(nodePath.city, nodePath.branch, builderLocation.tierPath.Index),
                                                    builderLocation.tierPath.tier);
                    if (GetUncollectedBuilderAtTier(tierPath) == null)
                    {
                        amountBuilders++;
                    }
                }
            }
            else 
            {
                // Throws when there is no builder-dependent building at this path.
                throw new UnityException("There's no building at " + nodePath + " which requires builders!");
            }

            return amountBuilders;
        }

        public int GetAmountOfBuildersNeededForBuilding(NodePath nodePath)
        {
            IBuildersDependentConfig config = GetBuilderDependentConfig(nodePath);
            if (config != null)
            {
                // The total number of builder locations the building needs; paired with the
                // collected count it gives progress such as 2 of 3.
                return config.GetBuilders().Count;
            }
            else
            {
                throw new UnityException("There's no building at " + nodePath + " which requires builders!");
            }
        }

        public IBuildersDependentConfig GetBuilderDependentConfig(NodePath nodePath)
        {
            // Returns the first config whose path matches under NodePath's == operator, or null
            // when none does.
            return cityConfig.GetBuilderDependentConfigs().Find((config) => config.GetPath() == nodePath);
        }

        public bool IsFeatureUnlocked(GameFeatureType feature)
        {
            // A feature is unlocked when the tutorial progress lists it.
            return _tutorialsProgress.unlockedFeatures.Contains(feature);
        }
    }
}
