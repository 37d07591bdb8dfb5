/*
 * Payment facade with an IsSetup flag, TryInitialize and Reset; products come paired with config
 * entries, BuyProduct returns a PaymentOperation, and an IPaymentServiceListener hears successful
 * buys.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Tracking;

namespace alsanor.spiritbubbles.application
{
    public interface IPaymentService
    {
        bool IsSetup { get; }

        void TryInitialize();
        void SetListener(IPaymentServiceListener listener);
        void Reset();
        List<ProductAndConfigEntry> GetProducts();

        PaymentOperation BuyProduct(string productId, BuyHardCurrencyFlowTrackingData flowTrackingData);
    }
}
