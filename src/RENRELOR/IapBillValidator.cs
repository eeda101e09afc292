using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace RENRELOR
{
    /// <summary>
    /// Checks a purchase's receipt and tells whether it was validated or declined.
    /// </summary>
    public class IapBillValidator : MonoBehaviour
    {
        private readonly CrossPlatformValidator validator = new CrossPlatformValidator();

        /// <summary>
        /// Both events start with an empty delegate, so raising them needs no null check.
        /// </summary>
        public event Action<IapPayment> onPurchaseValidatedEvent = delegate { };
        public event Action<IapPayment> onPurchaseDeclinedEvent = delegate { };

        public void onPurchasedCallback(Product product)
        {
            // The payment is built before validation, so both events get the same data.
            IapPayment payment = new IapPayment(product, product.receipt);
            if (validator.Validate(product.receipt))
            {
                onPurchaseValidatedEvent(payment);
            }
            else
            {
                onPurchaseDeclinedEvent(payment);
            }
        }
    }
}
