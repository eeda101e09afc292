// Stand-in for Unity IAP's ProductDefinition.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
        public bool enabled { get; internal set; }
    }
}
