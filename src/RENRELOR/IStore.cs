namespace RENRELOR
{
    /// <summary>
    /// Takes the missing amount as a CurrencyValue in a single currency.
    /// </summary>
    public interface IStore : IStatic
    {
        void NotEnoughMoney(CurrencyValue missing);
    }
}
