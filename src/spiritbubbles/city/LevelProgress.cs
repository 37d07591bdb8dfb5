/*
 * Records the highest beaten tier and best score of one level. A merge takes the maximum of each
 * field separately, so the result may pair values that came from different records.
 */
using System;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    [Serializable]
    public class LevelProgress
    {
        public int highestBeatenTier;
        public int highscore;

        public LevelProgress()
        {}
        public LevelProgress(int highestBeatenTier, int highscore)
        {
            this.highestBeatenTier = highestBeatenTier;
            this.highscore = highscore;
        }

        public override string ToString()
        {
            return string.Format("[LevelProgress] highestBeatenTier={0}, highscore={1}", highestBeatenTier, highscore);
        }

        public static LevelProgress MergeLevelProgress(LevelProgress progress1, LevelProgress progress2)
        {
            // Example: tier 2 with score 900 and tier 3 with score 700 merge to tier 3 with score
            // 900.
            int highestBeatenTier = Math.Max (progress1.highestBeatenTier, progress2.highestBeatenTier);
            int highscore = Math.Max (progress1.highscore, progress2.highscore);
            return new LevelProgress (highestBeatenTier, highscore);
        }
    }
}
