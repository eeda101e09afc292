using System.Linq;
using UnityEngine;

namespace RENRELOR
{
    public static class PSYGUI
    {
        /// <summary>
        /// Options applies the event first, then every live controller handles it.
        /// </summary>
        public static void Event(PSYEvent e, PSYParams param)
        {
            Options options = StaticType.Options.Instance<Options>();
            if (options != null) options.PSYEventHandler(e, param);
            foreach (PSYController controller in Object.FindObjectsOfType<PSYController>().ToList())
            {
                if (controller != null) controller.PSYEventHandler(e, param);
            }
        }

        public static readonly System.Collections.Generic.Dictionary<string, string> DebugLines = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// A line of the debug overlay, kept by its key.
        /// </summary>
        public static void Debug(string key, string value)
        {
            DebugLines[key] = value;
        }

        public static string Localize(string key)
        {
            return StaticContainer.Localization == null ? key : StaticContainer.Localization.Localize(key);
        }
    }
}
