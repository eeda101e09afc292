namespace RENRELOR
{
    public enum PSYEvent
    {
        LanguageChanged,
        SettingsChanged
    }
}
