/*
 * Validates Base64 receipts together with tracking data; App Store checks also take transaction
 * and bundle ids, while Google Play checks take a signature.
 */
using System.Collections.Generic;

namespace Alsanor.Services.Payment
{
    public interface ISbsPaymentValidation
    {
        PaymentValidationResult ValidateAppStoreReceipt(string receiptInBase64, Dictionary<string, object> trackingData, string transactionId, string bundleId);

        PaymentValidationResult ValidateGooglePlayReceipt(string receiptInBase64, string signature, Dictionary<string, object> trackingData);
    }
}
