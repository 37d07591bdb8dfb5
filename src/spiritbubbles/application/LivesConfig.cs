/*
 * Caps lives at livesMax (default 5), with one increment every 300 seconds.
 */
namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class LivesConfig : IConfig
    {
        public int livesMax = 5;
        public int incrementTimeIntervalSeconds = 5 * 60;

        public bool IsFull(int currentLives)
        {
            // Counts above the maximum also count as full.
            return currentLives >= livesMax;
        }
    }
}
