/*
 * Holds one bank offer's string id and its price.
 */
namespace RENRELOR
{
    public class BankOffers
    {
        public string stringID;
        public CurrencyValue price;
    }
}
