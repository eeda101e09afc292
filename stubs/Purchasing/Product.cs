// Stand-in for Unity IAP's Product.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }
}
