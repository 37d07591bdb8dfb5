/*
 * Consumable is the only member, so default(ProductType) is Consumable.
 */
namespace Alsanor.Services.InAppPurchase.Configuration
{
    public enum ProductType
    {
        Consumable
    }
}
