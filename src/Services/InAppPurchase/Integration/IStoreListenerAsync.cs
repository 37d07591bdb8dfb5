/*
 * Adds ProcessPurchaseAsync, which returns an Action instead of a PurchaseProcessingResult.
 */
using System;

namespace Alsanor.Services.InAppPurchase.Integration
{
    public interface IStoreListenerAsync : IStoreListener
    {
        Action ProcessPurchaseAsync(PurchaseEventArgs e);
    }
}
