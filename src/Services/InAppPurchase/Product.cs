namespace Alsanor.Services.InAppPurchase
{
    /// <summary>
    /// A product as the store lists it, with the price text the store shows for it.
    /// </summary>
    public class Product
    {
        public string productId;
        public string priceText;
        public string currencyCode;

        public override string ToString()
        {
            return productId;
        }
    }
}
