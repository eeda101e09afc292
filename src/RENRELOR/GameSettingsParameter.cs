/*
 * Names the settings IOptions.GetParameter reads, the volume entries also through GetSoundVolume.
 */
namespace RENRELOR
{
    public enum GameSettingsParameter
    {
        Textures,
        QualityLevel,
        ClippingPlanes,
        JoystickSens,
        CameraLock,
        MasterVolume,
        EffectsVolume,
        MusicVolume,
        SpeechVolume
    }
}
