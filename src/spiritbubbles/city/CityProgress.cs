/*
 * Holds one city's level and building progress in dictionaries keyed by the NodePath's string
 * form, plus resources gathered per device. GetResources derives the balance: gathered resources,
 * minus what each building spent, plus what it earned. It caches that balance, and only
 * InvalidateCachedResources clears the cache, so callers must invoke it after changing the inputs.
 * MergeCityProgress combines two copies field by field. It then tops up any negative balance
 * through gatheredResources so that no resource ends below zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    [Serializable]
    public class CityProgress : ICityProgressReadonly
    {
        public Dictionary<string, LevelProgress> levelsProgress = new Dictionary<string, LevelProgress>();
        public Dictionary<string, BuildingProgress> buildingsProgress = new Dictionary<string, BuildingProgress>();
        public DeviceBasedResourceCollection gatheredResources = new DeviceBasedResourceCollection();
        /// <summary>
        /// Cached balance from GetResources; null means it must be recomputed on the next call.
        /// </summary>
        private ResourceCollection _cachedResources;

        public ResourceCollection GetResources()
        {
            if (_cachedResources == null)
            {
                ResourceCollection resourceCollection = new ResourceCollection ();
                resourceCollection.AddResourceCollection (gatheredResources.GetResources());

                foreach (KeyValuePair<string, BuildingProgress> building in buildingsProgress)
                {
                    resourceCollection.SubtractCollection(building.Value.resourcesSpent);
                    resourceCollection.AddResourceCollection (building.Value.resourcesEarned);
                }

                _cachedResources = resourceCollection;
            }

            // Hands out a new collection built from the cache rather than the cached instance. If
            // the add and subtract calls work per resource type, then gathered 100, spent 30 and
            // earned 10 give 80.
            return new ResourceCollection(_cachedResources);
        }

        public void InvalidateCachedResources()
        {
            _cachedResources = null;
        }


        public LevelProgress GetLevelProgress(NodePath path)
        {
            string key = NodePathToKey(path);
            // An unknown path gives null rather than an exception.
            if (levelsProgress.ContainsKey(key)) 
            {
                return levelsProgress[key];
            }
            return null;
        }

        static private string NodePathToKey(NodePath nodePath)
        {
            return nodePath.ToString();
        }

        public void SetLevelProgress(NodePath path, LevelProgress progress)
        {
            // Indexer assignment replaces any existing entry for the same path.
            levelsProgress[NodePathToKey(path)] = progress;
        }


        public BuildingProgress GetBuildingProgress(NodePath path)
        {
            string key = NodePathToKey(path);
            if (buildingsProgress.ContainsKey(key))
            {
                return buildingsProgress[key];
            }
            return null;
        }

        public void SetBuildingProgress(NodePath path, BuildingProgress progress)
        {
            buildingsProgress[NodePathToKey(path)] = progress;
        }


        public static CityProgress MergeCityProgress(CityProgress city1, CityProgress city2)
        {
            CityProgress result = new CityProgress();

            // Keys present on both sides are combined by LevelProgress.MergeLevelProgress or
            // BuildingProgress.MergeBuildingProgress. Keys found on only one side are taken as
            // they are.
            result.levelsProgress = MergeHelper.MergeWithoutConflictHandling(city1.levelsProgress, city2.levelsProgress, LevelProgress.MergeLevelProgress);
            result.buildingsProgress = MergeHelper.MergeWithoutConflictHandling(city1.buildingsProgress, city2.buildingsProgress, BuildingProgress.MergeBuildingProgress);
            result.gatheredResources = DeviceBasedResourceCollection.MergeResources (city1.gatheredResources, city2.gatheredResources);

            foreach (Resource resource in result.GetResources())
            {
                // A merged balance of -20 adds +20 to gathered resources under the current
                // device's id, which lifts the balance to zero.
                if (resource.amount < 0)
                {
                    result.gatheredResources.AddResource (new Resource (resource.type, -1 * resource.amount));
                    SBDebug.LogWarning("Player overspent, setting resource to zero", resource.ToString());
                }
            }
            // The GetResources call in the loop filled this object's cache with the negative
            // balances. AddResource only clears the device collection's own cache, so this one has
            // to be dropped here.
            result.InvalidateCachedResources();

            return result;
        }

        public override string ToString()
        {
            // Lists each level entry and then each building entry, one per line, each group under
            // its own heading.
            string result = string.Empty;

            result += "Levels progress:\n";
            foreach (var keyValue in levelsProgress)
            {
                result += string.Format("{0} {1}\n", keyValue.Key, keyValue.Value);
            }

            result += "Buildings progress:\n";
            foreach (var keyValue in buildingsProgress)
            {
                result += string.Format("{0} {1}\n", keyValue.Key, keyValue.Value);
            }

            return result;
        }

    }
}
