using System;
using System.Collections.Generic;

namespace Alsanor.Services.InAppPurchase.Configuration
{
    /// <summary>
    /// Collects the products to sell and the store to sell them in: the store is the one whose
    /// configuration Configure was last asked for.
    /// </summary>
    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();
        internal readonly StoreConfiguration configuration = new StoreConfiguration();
        internal Type configuredStore;

        public ConfigurationBuilder AddConsumableProducts(List<string> ids)
        {
            foreach (var id in ids)
            {
                if (!productIds.Contains(id))
                {
                    productIds.Add(id);
                }
            }
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            if (!(configuration is T))
            {
                throw new ArgumentException("No store is configured through " + typeof(T).Name);
            }
            configuredStore = typeof(T);
            return (T)(IStoreConfiguration)configuration;
        }
    }
}
