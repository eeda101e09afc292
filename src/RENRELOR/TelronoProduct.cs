/*
 * Pairs a product id with its Unity IAP product type; the store-specific id list starts empty, and
 * callers may add to it but not replace it.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace RENRELOR
{
    public class TelronoProduct
    {
        public TelronoProduct(string id, ProductType type)
        {
            Id = id;
            Type = type;
            IdOverrides = new List<StoreSpecificId>();
        }

        public string Id { get; private set; }
        public ProductType Type { get; private set; }
        public List<StoreSpecificId> IdOverrides { get; private set; }
    }
}
