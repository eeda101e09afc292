namespace RENRELOR
{
    public enum ARPage
    {
        DailyBonus,
        Ranks,
        Social
    }
}
