/*
 * Serializable containers for scoring values. They hold per-chain rewards with a score and a shard
 * range, the combo multipliers, the firework bubble score, and string-keyed sets of relative
 * firework weights. Only fireworkProbabilities and each set's list have initializers.
 * chainRewards, comboMultipliers and fireworkRewards start as null in a new instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class FireworkRewards
    {
		public int fireworkExplodedBubbleScore;
    }

    [System.Serializable]
    public class ChainRewards
    {
		public int bubbleExplodedScore;
		public int bubbleDroppedScore;

		public int shardsMin;
		public int shardsMax;
    }

    [System.Serializable]
    public class FireworkProbabilitySet
    {
        public List<int> relativeProbabilities = new List<int>();
    }

    [System.Serializable]
    public class ScoringConfig : IConfig
    {
        // finite length
        public List<ChainRewards> chainRewards;
        // 1:1 to modifiers
        public List<float> comboMultipliers;
        public FireworkRewards fireworkRewards;
        public Dictionary<string, FireworkProbabilitySet> fireworkProbabilities = new Dictionary<string, FireworkProbabilitySet>();
    }
}
