/*
 * Keeps counters of boosts bought and used for each boost type and writes them into a tracking
 * parameter dictionary. GameStatisticsModel holds one GameStatistics instance, whose counters
 * callers update directly; FireballBoostState increments fireballBoostsUsed, for example.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class GameStatisticsModel
    {
        public GameStatistics statistics = new GameStatistics();
    }


    public class GameStatistics
    {
        public class BoostStatistics
        {
            public int removeHingeBoostsBought;
            public int removeHingeBoostsUsed;
            public int fireballBoostsBought;
            public int fireballBoostsUsed;
            public int bombRushBoostsBought;
            public int bombRushBoostsUsed;

            /// <summary>
            /// Uses the indexer, so existing keys are overwritten instead of throwing, and the same
            /// dictionary can be filled more than once.
            /// </summary>
            public void AddToTrackingParameters(Dictionary<string, object> dict)
            {
                dict["bst_rm_hinge_bought"] = removeHingeBoostsBought;
                dict["bst_rm_hinge_used"] = removeHingeBoostsUsed;
                dict["bst_fireball_bought"] = fireballBoostsBought;
                dict["bst_fireball_used"] = fireballBoostsUsed;
                dict["bst_bmb_rsh_bought"] = bombRushBoostsBought;
                dict["bst_bmb_rsh_used"] = bombRushBoostsUsed;
            }

            /// <summary>
            /// The amount is added as given. An unhandled boost type is logged and changes no
            /// counter.
            /// </summary>
            public void AddBoughtBoost(BoostType boostType, int amount)
            {
                switch (boostType)
                {
                    case BoostType.RemoveHinge:
                        removeHingeBoostsBought += amount;
                        break;
                    case BoostType.Fireball:
                        fireballBoostsBought += amount;
                        break;
                    case BoostType.BombRush:
                        bombRushBoostsBought += amount;
                        break;
                    default:
                        SBDebug.LogError("Invalid boost type", boostType.ToString());
                        break;
                }
            }
        }

        public BoostStatistics boostStatistics = new BoostStatistics();

        /// <summary>
        /// All current keys come from the boost counters.
        /// </summary>
        public void AddToTrackingParameters(Dictionary<string, object> dict)
        {
            boostStatistics.AddToTrackingParameters(dict);
        }
    }
}
