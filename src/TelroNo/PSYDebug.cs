/*
 * Logs through Unity with the source name in brackets before the formatted text.
 */
using UnityEngine;

namespace TelroNo
{
    public static class PSYDebug
    {
        public enum Source
        {
            Temp
        }

        public static void Log(Source source, string format, params object[] args)
        {
            // Example: Temp with "{0} hp" and 80 logs "[Temp] 80 hp".
            Debug.Log("[" + source + "] " + string.Format(format, args));
        }

        public static void Log(Source source, object context, string format, params object[] args)
        {
            Log(source, format, args);
        }
    }
}
