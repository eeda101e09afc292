namespace RENRELOR
{
    public enum GameSettingsParameter
    {
        Textures,
        QualityLevel,
        ClippingPlanes,
        JoystickSens,
        CameraLock
    }
}
