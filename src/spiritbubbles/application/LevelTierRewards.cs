namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The one-time rewards for beating a tier for the first time.
    /// </summary>
    [System.Serializable]
    public class LevelTierRewards
    {
        public int coins;
    }
}
