using System.Collections.Generic;
using TelroNo;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// The player's settings, kept in PlayerPrefs. A change, from SetParameter or a settings
    /// panel's SettingsChanged(tab, row, value), is applied at once; a change of a game setting is
    /// then sent to the subscribers as SettingsChanged(parameter, value).
    /// </summary>
    public class Options : StaticBehaviour, IOptions
    {
        private static readonly Dictionary<string, float> defaults = new Dictionary<string, float>
        {
            { "Textures", 2 },
            { "ClippingPlanes", 600 },
            { "JoystickSens", 0.5f },
            { "RenderDistanceQuality", 1 },
            { "Language", (int)SystemLanguage.English },
            { "Notifications", 2 },
            { "MasterVolume", 1 },
            { "EffectsVolume", 1 },
            { "MusicVolume", 1 },
            { "SpeechVolume", 1 },
        };

        public override StaticType StaticType { get { return StaticType.Options; } }

        public bool CameraVerticalControl { get { return Get("CameraVerticalControl") == 1; } }
        public int GraphicsQuality { get { return GetParameter(GameSettingsParameter.Textures); } }
        public float JoystickSens { get { return Get("JoystickSens"); } }
        public int RenderDistance { get { return GetParameter(GameSettingsParameter.ClippingPlanes); } }
        public int RenderDistanceQuality { get { return (int)Get("RenderDistanceQuality"); } }
        public int TextureQuality { get { return (int)Get("TextureQuality"); } }
        public bool Shadows { get { return Get("Shadows") == 1; } }
        public bool Effects { get { return Get("Effects") == 1; } }
        public string PlayerName { get { return ProfileInfo.PlayerName; } }
        public long PlayerID { get { return ProfileInfo.playerId; } }
        public CurrencyValue ChangeNickPrice { get; set; }
        public int Language { get { return (int)Get("Language"); } }
        public int Notifications { get { return (int)Get("Notifications"); } }

        public int GetParameter(GameSettingsParameter parameter)
        {
            if (parameter == GameSettingsParameter.QualityLevel) return QualitySettings.GetQualityLevel();
            return (int)Get(parameter.ToString());
        }

        public bool GetMarker(UnitMarkerType type)
        {
            return PlayerPrefs.GetInt("Options.Marker" + type, 1) == 1;
        }

        public float GetSoundVolume(GameSettingsParameter parameter)
        {
            return Get(parameter.ToString());
        }

        public void SetParameter(GameSettingsParameter parameter, float value)
        {
            Set(parameter.ToString(), value);
            if (parameter == GameSettingsParameter.QualityLevel) QualitySettings.SetQualityLevel((int)value);
            Event(Message.SettingsChanged, parameter, parameter == GameSettingsParameter.JoystickSens ? (object)value : (int)value);
        }

        /// <summary>
        /// The panels' rows: Graphics 0 graphics quality, 1 render distance quality (the far clip
        /// plane is 300 a step), 2 texture level (the texture quality is 3 less it), 3 shadows,
        /// 4 effects; Main 0 nickname, 2 language, 3 notifications; Markers by UnitMarkerType;
        /// Sound the volumes from MasterVolume on.
        /// </summary>
        public void PSYEventHandler(PSYEvent e, PSYParams param)
        {
            if (e != PSYEvent.SettingsChanged) return;
            int row = param.Get<int>(0);
            int value = param.Get<int>(1);
            switch (param.Get<SettingsTab>())
            {
                case SettingsTab.Graphics:
                    if (row == 0) SetParameter(GameSettingsParameter.Textures, value);
                    if (row == 1)
                    {
                        Set("RenderDistanceQuality", value);
                        SetParameter(GameSettingsParameter.ClippingPlanes, 300 * (value + 1));
                    }
                    if (row == 2) Set("TextureQuality", 3 - value);
                    if (row == 3) Set("Shadows", param.Get<bool>() ? 1 : 0);
                    if (row == 4) Set("Effects", param.Get<bool>() ? 1 : 0);
                    break;
                case SettingsTab.Main:
                    if (row == 0 && param.String != null) ProfileInfo.PlayerName = param.String;
                    if (row == 3) Set("Notifications", value);
                    if (row == 2 && param.Contains<int>())
                    {
                        Set("Language", (int)StaticContainer.Localization.AvailableLanguages[value]);
                        PSYGUI.Event(PSYEvent.LanguageChanged, PSYParams.New(value));
                    }
                    break;
                case SettingsTab.Markers:
                    PlayerPrefs.SetInt("Options.Marker" + (UnitMarkerType)row, param.Get<bool>() ? 1 : 0);
                    break;
                case SettingsTab.Sound:
                    Set((GameSettingsParameter.MasterVolume + row).ToString(), param.Float);
                    break;
            }
        }

        private float Get(string key)
        {
            float value;
            defaults.TryGetValue(key, out value);
            return PlayerPrefs.GetFloat("Options." + key, value);
        }

        private void Set(string key, float value)
        {
            PlayerPrefs.SetFloat("Options." + key, value);
        }
    }
}
