/*
 * Names the pages ARGUEManager.Layout opens and records, from DailyBonus to Social.
 */
namespace RENRELOR
{
    public enum ARPage
    {
        DailyBonus,
        Donation,
        Hangar,
        Ranks,
        Social
    }
}
