/*
 * Keeps a game object only while a chosen quality setting is one of the allowed values, and
 * destroys it otherwise. Start registers with the options service as a subscriber and checks the
 * current value once. Each SettingsChanged message repeats the check. OnDestroy unregisters, which
 * also covers the case where the object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    public class ActivatorByQuality : MonoBehaviour, ISubscriber {

        [Header("Настройки, на которых объект активен")]
        [SerializeField]
        private List<int> availableQualities = new List<int>() { 0, 1 };
        [SerializeField]
        private GameSettingsParameter parameter = GameSettingsParameter.Textures;
        [SerializeField]
        private int currentQuality = -1;

        public string Description
        {
            get
            {
                return "[ActivatorByQuality] " + name;
            }
            set
            {
                name = value;
            }
        }

        public void Reaction(Message message, params object[] parameters)
        {
            switch (message)
            {
                case Message.SettingsChanged:

                    // The overall quality level is read from Unity and rechecked on every settings
                    // change; other parameters are rechecked only when the first message parameter
                    // names this one.
                    if (parameter == GameSettingsParameter.QualityLevel)
                    {
                        Check(QualitySettings.GetQualityLevel());
                    }
                    else
                    {
                        GameSettingsParameter changedParameter = parameters.Get<GameSettingsParameter>(0);
                        if (changedParameter == parameter)
                        {
                            Check(StaticType.Options.Instance<IOptions>().GetParameter(parameter));
                        }
                    }
                    break;
            }
        }

        void Start()
        {
            StaticType.Options.Instance().AddSubscriber(this);

            if (parameter == GameSettingsParameter.QualityLevel)
            {
                Check(QualitySettings.GetQualityLevel());
            }
            else
            {
                Check(StaticType.Options.Instance<IOptions>().GetParameter(parameter));
            }
        }

        void OnDestroy()
        {
            StaticType.Options.Instance().RemoveSubscriber(this);
        }

        private void Check(int quality)
        {
            // Destruction is final: raising the setting back later does not restore the object.
            if (!availableQualities.Contains(quality))
                Destroy(gameObject);
        }
    }
}
