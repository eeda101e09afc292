/*
 * Bank service: offer lists, sale offers, and checks by donation type or currency.
 */
namespace RENRELOR
{
    public interface IBank : IStatic
    {
        IUIBankItem[] Items { get; }
        IUIBankItem[] SaleItems { get; }
        bool Empty { get; }
        bool TypeExists(DonationType type);
        bool AvailabilityCheckDonationType(CurrencyType currencyType);
    }
}
