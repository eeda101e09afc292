/*
 * Read-only player settings and profile values covering graphics, camera, joystick, sound and
 * language. GetParameter and GetSoundVolume take a GameSettingsParameter, and GetMarker asks about
 * one TelroNo.UnitMarkerType.
 */
namespace RENRELOR
{
    public interface IOptions : IStatic
    {
        bool CameraVerticalControl { get; }
        int GraphicsQuality { get; }
        float JoystickSens { get; }
        int RenderDistance { get; }
        int RenderDistanceQuality { get; }
        int TextureQuality { get; }
        bool Shadows { get; }
        bool Effects { get; }
        string PlayerName { get; }
        long PlayerID { get; }
        CurrencyValue ChangeNickPrice { get; }
        int Language { get; }
        int Notifications { get; }
        int GetParameter(GameSettingsParameter parameter);
        bool GetMarker(TelroNo.UnitMarkerType type);
        float GetSoundVolume(GameSettingsParameter parameter);
    }
}
