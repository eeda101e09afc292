namespace RENRELOR
{
    /// <summary>
    /// Price is a CurrencyValue and PriceString is separate text, so the two can differ.
    /// </summary>
    public interface IUIBankItem
    {
        string StringID { get; }
        string Name { get; }
        string SpriteName { get; }
        DonationType Type { get; }
        bool IsActive { get; }
        bool ForCash { get; }
        int UnitID { get; }
        CurrencyValue Price { get; }
        string PriceString { get; }
        string PremiumTitle { get; }
        string[] PremiumDescription { get; }
    }
}
