namespace RENRELOR
{
    public enum PSYItem
    {
        StatLine,
        StatTopItem,
        Button,
        DailyBonus,
        Rating,
        Tab,
        TabRating,
        TitleSeparator,
        Toggle,
        Donation
    }
}
