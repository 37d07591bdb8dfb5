/*
 * Plain data for one Apple store product: id, title, description, numeric price, currency code and
 * price text.
 */
namespace Alsanor.Services.InAppPurchase.Stores
{
    public struct AppleProduct
    {
        public string productId;
        public string title;
        public string description;
        public float priceAmount;
        public string currencyCode;
        public string priceText;
    }
}
