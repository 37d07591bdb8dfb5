/*
 * Identifies a store; UnknownStore is 0 and therefore the default value.
 */
namespace Alsanor.Services.InAppPurchase
{
    public enum StoreId
    {
        UnknownStore,
        AppleStore,
        GooglePlayStore
    }
}
