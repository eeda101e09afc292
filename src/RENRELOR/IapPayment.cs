using UnityEngine.Purchasing;

namespace RENRELOR
{
    /// <summary>
    /// Holds the receipt as passed in, apart from product.receipt.
    /// </summary>
    public class IapPayment
    {
        public Product product;
        public string receipt;

        public IapPayment(Product product, string receipt)
        {
            this.product = product;
            this.receipt = receipt;
        }
    }
}
