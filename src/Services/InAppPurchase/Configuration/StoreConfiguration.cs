/*
 * One object holds the settings of all three stores; ConfigurationBuilder casts it to the
 * interface of the store being configured, and each setter, implemented explicitly, is reachable
 * only through its own interface and returns the same object so calls chain.
 */
using System.Collections.Generic;

namespace Alsanor.Services.InAppPurchase.Configuration
{
    /// <summary>
    /// The settings of every store, handed out by ConfigurationBuilder.Configure as the store's own
    /// configuration interface.
    /// </summary>
    internal class StoreConfiguration : IGooglePlayConfiguration, IAppleStoreConfiguration, IStubStoreConfiguration
    {
        public string googlePlayPublicKey;
        /// <summary>
        /// Set by the Google Play and the Apple configuration alike, so enabling it through either
        /// turns it on for both.
        /// </summary>
        public bool verboseLogging;
        public bool relayLoggingToUnity;
        public string applicationUserName;
        public List<Product> stubProducts = new List<Product>();

        IGooglePlayConfiguration IGooglePlayConfiguration.SetPublicKey(string key)
        {
            googlePlayPublicKey = key;
            return this;
        }

        IGooglePlayConfiguration IGooglePlayConfiguration.EnableVerboseLogging()
        {
            verboseLogging = true;
            return this;
        }

        IGooglePlayConfiguration IGooglePlayConfiguration.EnableRelayLoggingToUnity()
        {
            relayLoggingToUnity = true;
            return this;
        }

        IAppleStoreConfiguration IAppleStoreConfiguration.SetApplicationUserName(string value)
        {
            applicationUserName = value;
            return this;
        }

        IAppleStoreConfiguration IAppleStoreConfiguration.EnableVerboseLogging()
        {
            verboseLogging = true;
            return this;
        }

        IStubStoreConfiguration IStubStoreConfiguration.SetProducts(List<Product> products)
        {
            // Keeps the caller's list itself, replacing the empty list the field starts with.
            stubProducts = products;
            return this;
        }
    }
}
