using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// The player's settings, kept in PlayerPrefs. A change is applied at once and then sent to
    /// the subscribers as SettingsChanged(parameter, value).
    /// </summary>
    public class Options : StaticBehaviour, IOptions
    {
        private static readonly Dictionary<GameSettingsParameter, float> defaults = new Dictionary<GameSettingsParameter, float>
        {
            { GameSettingsParameter.Textures, 2 },
            { GameSettingsParameter.ClippingPlanes, 600 },
            { GameSettingsParameter.JoystickSens, 0.5f },
        };

        public override StaticType StaticType { get { return StaticType.Options; } }

        public bool CameraVerticalControl { get { return PlayerPrefs.GetInt("Options.CameraVerticalControl") == 1; } }
        public int GraphicsQuality { get { return GetParameter(GameSettingsParameter.Textures); } }
        public float JoystickSens { get { return Get(GameSettingsParameter.JoystickSens); } }
        public int RenderDistance { get { return GetParameter(GameSettingsParameter.ClippingPlanes); } }

        public int GetParameter(GameSettingsParameter parameter)
        {
            if (parameter == GameSettingsParameter.QualityLevel) return QualitySettings.GetQualityLevel();
            return (int)Get(parameter);
        }

        public void SetParameter(GameSettingsParameter parameter, float value)
        {
            PlayerPrefs.SetFloat("Options." + parameter, value);
            if (parameter == GameSettingsParameter.QualityLevel) QualitySettings.SetQualityLevel((int)value);
            Event(Message.SettingsChanged, parameter, parameter == GameSettingsParameter.JoystickSens ? (object)value : (int)value);
        }

        public void SetCameraVerticalControl(bool value)
        {
            PlayerPrefs.SetInt("Options.CameraVerticalControl", value ? 1 : 0);
        }

        private float Get(GameSettingsParameter parameter)
        {
            float value;
            defaults.TryGetValue(parameter, out value);
            return PlayerPrefs.GetFloat("Options." + parameter, value);
        }
    }
}
