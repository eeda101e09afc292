/*
 * The settings screen's tabs: main, graphics, markers and sound.
 */
namespace TelroNo
{
    public enum SettingsTab
    {
        Main,
        Graphics,
        Markers,
        Sound
    }
}
