/*
 * Names data keys, from BuyUnit to SellUnit, as enum values.
 */
namespace RENRELOR
{
    public enum DataKey
    {
        BuyUnit,
        BuyVip,
        GetBankItems,
        SellUnit
    }
}
