using System;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Each frame reads the device's axes and buttons through its InputLoggersContainer and sends
    /// them to the subscribers as Axis(axis, value) and Button(key, mode).
    /// </summary>
    public class Input : StaticBehaviour, IInput
    {
        private readonly InputLoggersContainer loggers = new InputLoggersContainer();

        public override StaticType StaticType { get { return StaticType.Input; } }

        public bool IsMobile { get { return Application.isMobilePlatform; } }

        private void Update()
        {
            foreach (Axis axis in Enum.GetValues(typeof(Axis)))
            {
                loggers.SetAxis(InputSender.Device, axis, UnityEngine.Input.GetAxis(axis.ToString().Replace('_', ' ')));
                Event(Message.Axis, axis, loggers.GetAxis(axis));
            }
            foreach (ButtonKey key in Enum.GetValues(typeof(ButtonKey)))
            {
                if (UnityEngine.Input.GetButtonDown(key.ToString())) Event(Message.Button, key, ButtonMode.Down);
                if (UnityEngine.Input.GetButtonUp(key.ToString())) Event(Message.Button, key, ButtonMode.Up);
            }
        }
    }
}
