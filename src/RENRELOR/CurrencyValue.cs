/*
 * An amount of one currency: the type is fixed once built, the amount changes only through
 * SetAmount, and Clone makes an independent copy.
 */
namespace RENRELOR
{
    public class CurrencyValue
    {
        public CurrencyValue(CurrencyType type, float amount)
        {
            Type = type;
            Amount = amount;
        }

        public CurrencyType Type { get; private set; }
        public float Amount { get; private set; }

        public CurrencyValue Clone()
        {
            return new CurrencyValue(Type, Amount);
        }

        public void SetAmount(float amount)
        {
            Amount = amount;
        }
    }
}
