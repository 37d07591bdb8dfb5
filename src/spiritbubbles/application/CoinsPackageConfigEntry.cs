namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// One coin package: a purchase grants coins plus extraCoins, shown apart as a bonus.
    /// </summary>
    [System.Serializable]
    public class CoinsPackageConfigEntry
    {
        public int coins;
        public int extraCoins;
        public bool isBestOffer;

        public int CalculateTotalCoins()
        {
            return coins + extraCoins;
        }
    }
}
