/*
 * Names the currencies a Balance holds, experience included, as enum values.
 */
namespace RENRELOR
{
    public enum CurrencyType
    {
        Exp,
        Gold,
        Silver
    }
}
