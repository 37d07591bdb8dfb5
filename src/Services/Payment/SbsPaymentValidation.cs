/*
 * Maps a store receipt to a PaymentValidationResult by asking the backend for the signed-in user.
 * Both store methods go through Validate, which names the store by the enum's text.
 */
using System;
using System.Collections.Generic;
using Alsanor.Backend;
using UnityEngine;

namespace Alsanor.Services.Payment
{
    /// <summary>
    /// Asks the backend whether a receipt is a real purchase not granted before. Without a signed-in
    /// user or an answer the result is Error, so the purchase can be validated again later.
    /// </summary>
    internal class SbsPaymentValidation : ISbsPaymentValidation
    {
        public PaymentValidationResult ValidateAppStoreReceipt(string receiptInBase64, Dictionary<string, object> trackingData, string transactionId, string bundleId)
        {
            // App Store receipts are sent without a signature; transactionId and bundleId are not
            // sent.
            return Validate(PaymentValidationStores.ios, receiptInBase64, null, trackingData);
        }

        public PaymentValidationResult ValidateGooglePlayReceipt(string receiptInBase64, string signature, Dictionary<string, object> trackingData)
        {
            return Validate(PaymentValidationStores.google, receiptInBase64, signature, trackingData);
        }

        static PaymentValidationResult Validate(PaymentValidationStores store, string receiptInBase64, string signature, Dictionary<string, object> trackingData)
        {
            string userId = SBS.Authentication.GetUserContext().user_id;
            // Before Login the id is null and no request is made.
            if (userId == null)
            {
                Debug.LogWarning("SBS: receipt validation needs a signed-in user");
                return PaymentValidationResult.Error;
            }
            try
            {
                switch (SbsServer.ValidateReceipt(userId, store.ToString(), receiptInBase64, signature, trackingData))
                {
                    case SbsServer.ReceiptValidationResult.Valid:
                        return PaymentValidationResult.Success;
                    case SbsServer.ReceiptValidationResult.AlreadyValidated:
                        return PaymentValidationResult.AlreadyValidated;
                    // Any other server answer counts as Failure.
                    default:
                        return PaymentValidationResult.Failure;
                }
            }
            catch (Exception e)
            {
                // A thrown exception is logged and becomes Error rather than Failure.
                Debug.LogException(e);
                return PaymentValidationResult.Error;
            }
        }
    }
}
