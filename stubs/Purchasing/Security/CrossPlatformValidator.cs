// Stand-in for Unity IAP's receipt validator: a receipt is valid when the store stand-in issued it.
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
        public bool Validate(string receipt)
        {
            return receipt != null && UnityPurchasing.issued.Contains(receipt);
        }
    }
}
