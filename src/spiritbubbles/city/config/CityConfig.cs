/*
 * A serializable description of one city map: branch roots plus separate lists of level, monument,
 * roadblock, restaurant, trader and factory nodes. The per-kind getters scan one list by node path
 * and return null when nothing matches. The branch-root lookup throws instead. Two helpers build
 * new combined lists of configs that share a role. Parent navigation walks back one level within a
 * branch and, from level 1 of a side branch, jumps to the node that branch starts from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// Links a branch number to the node it grows from. GetParentToNode uses that root as the
    /// parent of the branch's level 1.
    /// </summary>
    [Serializable]
    public class CityBranchRootConfig
    {
        public int branch;
        public string branchName;
        public NodePath root;
    }

    [Serializable]
    public class CityConfig
    {
        public List<CityBranchRootConfig> branchRoots = new List<CityBranchRootConfig>();

        public List<LevelNodeConfig> levelNodes = new List<LevelNodeConfig>();
        public List<MonumentNodeConfig> monuments = new List<MonumentNodeConfig>();
        public List<RoadblockNodeConfig> roadblocks = new List<RoadblockNodeConfig>();
        public List<RestaurantNodeConfig> restaurants = new List<RestaurantNodeConfig>();
        public List<TraderNodeConfig> traders = new List<TraderNodeConfig>();
        public List<FactoryNodeConfig> factories = new List<FactoryNodeConfig>();

        /* * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
         * 
         * Getters
         * 
         * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
        public LevelNodeConfig GetLevelNodeConfig(NodePath nodePath)
        {
            // The first level node with this path is returned, or null if none has it.
            return levelNodes.Find((LevelNodeConfig node) => node.path == nodePath);
        }

        public MonumentNodeConfig GetMonumentNodeConfig(NodePath nodePath)
        {
            return monuments.Find((MonumentNodeConfig node) => node.path == nodePath);
        }

        public RoadblockNodeConfig GetRoadblockNodeConfig(NodePath nodePath)
        {
            return roadblocks.Find((RoadblockNodeConfig node) => node.path == nodePath);
        }

        public RestaurantNodeConfig GetRestaurantNodeConfig(NodePath nodePath)
        {
            return restaurants.Find((RestaurantNodeConfig node) => node.path == nodePath);
        }

        public TraderNodeConfig GetTraderNodeConfig(NodePath nodePath)
        {
            return traders.Find((TraderNodeConfig node) => node.path == nodePath);
        }

        public FactoryNodeConfig GetFactoryNodeConfig(NodePath nodePath)
        {
            return factories.Find((FactoryNodeConfig node) => node.path == nodePath);
        }

        /// <summary>
        /// A new list is built on each call, monuments first and then roadblocks, so changes to it
        /// do not touch the config's own lists.
        /// </summary>
        public List<BaseCityNodeConfig> GetBlockingConfigs()
        {
            List<BaseCityNodeConfig> list = new List<BaseCityNodeConfig>(monuments.Count + roadblocks.Count);
            list.AddRange(monuments);
            list.AddRange(roadblocks);
            return list;
        }

        public List<IBuildersDependentConfig> GetBuilderDependentConfigs()
        {
            // Roadblocks appear both here and in the blocking list. The returned list is new on
            // each call.
            List<IBuildersDependentConfig> list = new List<IBuildersDependentConfig>(restaurants.Count+roadblocks.Count+factories.Count);
            list.AddRange(restaurants);
            list.AddRange(roadblocks);
            list.AddRange(factories);
            return list;
        }

        public NodePath GetRootPathOfBranch(int branch)
        {
            // When several roots share a branch number, the first one listed is used.
            var branchRootConfig = branchRoots.Find((CityBranchRootConfig branchRootConfig) => branchRootConfig.branch == branch);
            if (branchRootConfig == null)
            {
                throw new UnityException("Can't find root for branch " + branch + " in city config");
            }
            return branchRootConfig.root;
        }

        /// <summary>
        /// Examples: (city, 2, 5) gives (city, 2, 4). (city, 2, 1) gives the configured root of
        /// branch 2. (city, 1, 1) throws, because level 1 of the main branch has no parent.
        /// </summary>
        public NodePath GetParentToNode(NodePath nodePath)
        {
            if (nodePath.level == 1)
            {
                if (nodePath.branch == BranchConstants.MAIN_BRANCH) throw new UnityException("Tried to get parent node to root");
                return GetRootPathOfBranch(nodePath.branch);
            }
            return new NodePath(nodePath.city, nodePath.branch, nodePath.level - 1);
        }

        public ObjectiveType GetFirstTierObjective(NodePath nodePath)
        {
            // The path must belong to a level node; otherwise the lookup returns null and reading
            // objectiveType throws.
            var config = GetLevelNodeConfig(nodePath);
            return config.objectiveType;
        }
    }
}
