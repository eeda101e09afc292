// Stand-in for Unity's Debug: prints to the error stream.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { Gizmos.Drawn.Add(new GizmoShape { kind = "DebugLine", a = start, b = end, color = color }); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Console.Error.WriteLine("Warning: " + string.Format(format, args)); }
    }
}
