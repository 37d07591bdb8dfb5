/*
 * Holds per-building progress: the resources spent and earned, plus optional factory state.
 * MergeBuildingProgress builds a new object from two copies. It combines each resource collection
 * through ResourceCollection.MergeWithMaximum, and for factory state it keeps the higher tier and
 * the later last-use time.
 */
using System;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    [Serializable]
    public class FactoryProgress
    {
        public int upgradeTierIndex;
        public DateTime lastTimeUsed;
    }

    [Serializable]
    public class BuildingProgress
    {
        public FactoryProgress factoryProgress;
        public ResourceCollection resourcesSpent = new ResourceCollection();
        public ResourceCollection resourcesEarned = new ResourceCollection();

        public static BuildingProgress MergeBuildingProgress(BuildingProgress building1, BuildingProgress building2)
        {
            BuildingProgress result = new BuildingProgress();

            result.resourcesSpent = ResourceCollection.MergeWithMaximum (building1.resourcesSpent, building2.resourcesSpent);
            result.resourcesEarned = ResourceCollection.MergeWithMaximum (building1.resourcesEarned, building2.resourcesEarned);

            // The result has factory state when either input has it. A missing side counts as tier
            // 0 and as DateTime.MinValue, so the other side wins; tier 2 against a missing factory
            // gives 2. When both are null, the result's factoryProgress stays null.
            if (building1.factoryProgress != null || building2.factoryProgress != null)
            {
                result.factoryProgress = new FactoryProgress();

                int tierIndex1 = building1.factoryProgress == null ? 0 : building1.factoryProgress.upgradeTierIndex;
                int tierIndex2 = building2.factoryProgress == null ? 0 : building2.factoryProgress.upgradeTierIndex;
                result.factoryProgress.upgradeTierIndex = Mathf.Max(tierIndex1, tierIndex2);

                DateTime lastUsed1 = building1.factoryProgress == null ? new DateTime() : building1.factoryProgress.lastTimeUsed;
                DateTime lastUsed2 = building2.factoryProgress == null ? new DateTime() : building2.factoryProgress.lastTimeUsed;
                // Keeps the later timestamp; on a tie, lastUsed2 is taken, which holds the same
                // value.
                result.factoryProgress.lastTimeUsed = lastUsed1 > lastUsed2 ? lastUsed1 : lastUsed2;
            }

            return result;
        }

    }
}
