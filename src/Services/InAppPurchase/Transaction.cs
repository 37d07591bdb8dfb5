using System.Collections.Generic;

namespace Alsanor.Services.InAppPurchase
{
    /// <summary>
    /// A paid purchase as the store hands it over: the receipt and its signature go to the backend for
    /// validation, together with trackingData.
    /// </summary>
    public class Transaction
    {
        public string productId;
        public string transactionId;
        public string receiptInBase64;
        public string signature;
        public StoreId storeId;
        public Dictionary<string, object> trackingData = new Dictionary<string, object>();
    }
}
