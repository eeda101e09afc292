using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace RENRELOR
{
    /// <summary>
    /// The store products: one per entry of the server's product list; VIP time is bought once,
    /// the rest again and again.
    /// </summary>
    public static class ProductDatabase
    {
        public static List<TelronoProduct> GetProducts()
        {
            List<TelronoProduct> products = new List<TelronoProduct>();
            if (GameData.products == null) return products;
            foreach (object entry in GameData.products)
            {
                Dictionary<string, object> product = entry as Dictionary<string, object>;
                if (product == null || !product.ContainsKey("id")) continue;
                bool vip = product.ContainsKey("type") && product["type"].ToString() == "vip";
                products.Add(new TelronoProduct(product["id"].ToString(), vip ? ProductType.NonConsumable : ProductType.Consumable));
            }
            return products;
        }
    }
}
