namespace RENRELOR
{
    public interface IOptions : IStatic
    {
        bool CameraVerticalControl { get; }
        int GraphicsQuality { get; }
        float JoystickSens { get; }
        int RenderDistance { get; }
        int GetParameter(GameSettingsParameter parameter);
    }
}
