/*
 * Store configuration given its product list directly; SetProducts returns the interface for
 * chaining.
 */
using System.Collections.Generic;

namespace Alsanor.Services.InAppPurchase.Configuration
{
    public interface IStubStoreConfiguration : IStoreConfiguration
    {
        IStubStoreConfiguration SetProducts(List<Product> products);
    }
}
