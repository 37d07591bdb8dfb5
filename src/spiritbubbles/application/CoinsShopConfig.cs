using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The coin packages on sale: displayOrder lists the store product ids in shop order, packages
    /// holds each one's coins by product id.
    /// </summary>
    [System.Serializable]
    public class CoinsShopConfig : IConfig
    {
        public List<string> displayOrder = new List<string>();
        public Dictionary<string, CoinsPackageConfigEntry> packages = new Dictionary<string, CoinsPackageConfigEntry>();

        /// <summary>
        /// Null for a product id with no package.
        /// </summary>
        public CoinsPackageConfigEntry GetEntryForId(string productId)
        {
            CoinsPackageConfigEntry entry;
            return productId != null && packages.TryGetValue(productId, out entry) ? entry : null;
        }
    }
}
