namespace RENRELOR
{
    /// <summary>
    /// Extends IUIUnit with sale data; CurrentPrice is a CurrencyValue.
    /// </summary>
    public interface IUnitHangar : IUIUnit
    {
        Status Status { get; }
        float SalePercent { get; }
        CurrencyValue CurrentPrice { get; }
    }
}
