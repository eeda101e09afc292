namespace RENRELOR
{
    public enum PSYEvent
    {
        BuyUnit,
        LanguageChanged,
        SettingsChanged,
        UnitBought
    }
}
