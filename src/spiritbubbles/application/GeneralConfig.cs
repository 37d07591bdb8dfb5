/*
 * Holds version strings and the asset bundle disk cache limit.
 */
namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class GeneralConfig : IConfig
    {
        public string latestVersion = "0.0.0";
        public string forceUpdateTo = "0.0.0";

        /// <summary>
        /// 52428800 is 50 × 1024 × 1024; ContentLoader uses this as the cache byte limit.
        /// </summary>
        public int assetBundleCacheSize = 52428800;
    }
}
