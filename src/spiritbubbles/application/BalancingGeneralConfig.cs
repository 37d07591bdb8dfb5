using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class BalancingGeneralConfig : IConfig
    {
        /// <summary>
        /// The same for every level: index 0 holds tier 1's rewards.
        /// </summary>
        public List<LevelTierRewards> oneTimeRewards = new List<LevelTierRewards>();

        /// <summary>
        /// Tiers are 1-based; a tier with no entry has no rewards (null).
        /// </summary>
        public LevelTierRewards GetOneTimeRewardsByTier(int tier)
        {
            if (tier < 1 || tier > oneTimeRewards.Count)
            {
                return null;
            }
            return oneTimeRewards[tier - 1];
        }

        public List<LevelTierRewards> GetAllRewards()
        {
            return new List<LevelTierRewards>(oneTimeRewards);
        }
    }
}
