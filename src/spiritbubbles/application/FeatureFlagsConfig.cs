/*
 * Seven boolean switches serialized as one config; every field starts as false.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class FeatureFlagsConfig : IConfig
    {
		public bool chainReactionSlomo;
		public bool trackPerformance;
		public bool fireball;
		public bool bombRush;
        public bool lifesInLostDialog;
        public bool helpshift;
        public bool languageSwitch;
    }
}
