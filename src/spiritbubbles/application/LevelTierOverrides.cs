using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Remote changes to one level tier. Each value applies only where it is enabled; a new
    /// instance changes nothing.
    /// </summary>
    [System.Serializable]
    public class LevelTierOverrides
    {
        [System.Serializable]
        public class Override<T>
        {
            public bool isEnabled;
            public T value;
        }

        public Override<string> levelName = new Override<string>();
        public Override<int> numberOfShots = new Override<int>();
        public Override<int> objectiveGoal = new Override<int>();

        /// <summary>
        /// Null unless overridden; then it replaces the tier's resource rewards.
        /// </summary>
        public ResourceRewards resourceRewards;
    }
}
