namespace Alsanor.Services.InAppPurchase.Configuration
{
    /// <summary>
    /// What ConfigurationBuilder.Configure hands out; each store's configuration extends it.
    /// </summary>
    public interface IStoreConfiguration
    {
    }
}
