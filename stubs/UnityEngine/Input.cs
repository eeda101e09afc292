// Stand-in for Unity's Input: the device values are set by the host's part; a button is down or up
// for the one frame after it is pressed or released.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void PressButton(string buttonName)
        {
            down.Add(buttonName);
        }

        public static void ReleaseButton(string buttonName)
        {
            up.Add(buttonName);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }
}
