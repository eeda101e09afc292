// Stand-in for Unity IAP's store-specific product id.
namespace UnityEngine.Purchasing
{
    public class StoreSpecificId
    {
        public StoreSpecificId(string id, AppStore store)
        {
            Id = id;
            Store = store;
        }

        public string Id { get; private set; }
        public AppStore Store { get; private set; }
    }
}
