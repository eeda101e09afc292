/*
 * Keeps one CurrencyValue per currency and answers whether a price can be paid.
 */
using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// The player's money in each currency, as the server gives it.
    /// </summary>
    public class Balance
    {
        private readonly Dictionary<CurrencyType, CurrencyValue> values = new Dictionary<CurrencyType, CurrencyValue>();

        public CurrencyValue this[CurrencyType type]
        {
            get
            {
                CurrencyValue value;
                // An unseen currency is stored as a zero value, so reads never fail and return the
                // same object afterwards.
                if (!values.TryGetValue(type, out value)) values[type] = value = new CurrencyValue(type, 0);
                return value;
            }
        }

        public bool Enough(CurrencyValue price)
        {
            // Equal amounts count as enough; with no Gold yet, a 100 Gold price compares 0 >= 100
            // and fails.
            return this[price.Type].Amount >= price.Amount;
        }
    }
}
