/*
 * Holds two integer shot prices, defaulting to 100 and 125.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class ExtraShotsConfig : IConfig
    {
		public int defaultCost = 100;
		public int randomCost = 125;
    }
}
