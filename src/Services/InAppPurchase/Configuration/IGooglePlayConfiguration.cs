/*
 * Google Play settings for public key and logging; every method returns IGooglePlayConfiguration,
 * allowing chained calls.
 */
namespace Alsanor.Services.InAppPurchase.Configuration
{
    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        IGooglePlayConfiguration SetPublicKey(string key);

        IGooglePlayConfiguration EnableVerboseLogging();

        IGooglePlayConfiguration EnableRelayLoggingToUnity();
    }
}
