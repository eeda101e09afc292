// Stand-in for Unity IAP's IDs: a product's id in each store.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class IDs
    {
        internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) byStore[store] = id;
        }
    }
}
