// Stand-in for Unity IAP and the store behind it (billing is not to be had here). Initialize
// answers OnInitialized with one Product per AddProduct, available when the store's Catalog
// prices it; every purchase answers unpaid (OnPurchaseFailed), unless a test has called
// PayNextPurchase, and then ProcessPurchase comes with a receipt that the store issued.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        internal static readonly HashSet<string> issued = new HashSet<string>();
        static bool payNext;
        static string payReceipt;

        public static readonly Dictionary<string, decimal> Catalog = new Dictionary<string, decimal>();
        public static readonly List<Product> Confirmed = new List<Product>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Product[] products = builder.products.Select(p => new Product
            {
                definition = new ProductDefinition { id = p.Key, storeSpecificId = p.Key, type = p.Value, enabled = true },
                metadata = new ProductMetadata { isoCurrencyCode = "USD", localizedTitle = p.Key, localizedPrice = Catalog.ContainsKey(p.Key) ? Catalog[p.Key] : 0 },
                availableToPurchase = Catalog.ContainsKey(p.Key)
            }).ToArray();
            listener.OnInitialized(new Store(listener, new ProductCollection(products)), new Extensions());
        }

        /// <summary>
        /// For a test: the next purchase is paid, with a receipt that the store issues, or with
        /// the one given.
        /// </summary>
        public static void PayNextPurchase(string receipt = null)
        {
            payNext = true;
            payReceipt = receipt;
        }

        class Extensions : IExtensionProvider
        {
        }

        class Store : IStoreController
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (!payNext)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNext = false;
                product.receipt = payReceipt;
                if (payReceipt == null)
                {
                    product.receipt = "{\"Store\":\"Stand-in\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"ProductID\":\"" + product.definition.id + "\"}";
                    issued.Add(product.receipt);
                }
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public void ConfirmPendingPurchase(Product product)
            {
                Confirmed.Add(product);
            }
        }
    }
}
