/*
 * Holds one integer refill price, which defaults to zero.
 */
namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class LivesShopConfig : IConfig
    {
        public int refillCost = 0;
    }
}
