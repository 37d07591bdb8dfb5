/*
 * Maps tier paths to level overrides, keyed by TierPath.ToString(). Two paths with the same string
 * form therefore share one entry.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class ContentOverridesConfig : IConfig
    {
        public Dictionary<string, LevelTierOverrides> levelTierOverrides = new Dictionary<string, LevelTierOverrides>();

        public static string TierPathToKey(alsanor.spiritbubbles.city.TierPath tierPath)
        {
            return tierPath.ToString();
        }

        public LevelTierOverrides GetLevelTierOverridesAtPath(alsanor.spiritbubbles.city.TierPath tierPath)
        {
            var levelTierKey = TierPathToKey(tierPath);

            LevelTierOverrides tierOverrides;
            // A missing key yields a new, empty LevelTierOverrides that is not stored. The result
            // is never null, but edits to it are not kept.
            if (!levelTierOverrides.TryGetValue(levelTierKey, out tierOverrides))
            {
                tierOverrides = new LevelTierOverrides();
            }

            return tierOverrides;
        }
    }
}
