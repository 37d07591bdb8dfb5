/*
 * Apple store settings; each method returns IAppleStoreConfiguration, so calls can be chained.
 */
namespace Alsanor.Services.InAppPurchase.Configuration
{
    public interface IAppleStoreConfiguration : IStoreConfiguration
    {
        IAppleStoreConfiguration SetApplicationUserName(string value);

        IAppleStoreConfiguration EnableVerboseLogging();
    }
}
