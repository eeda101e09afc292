// Stand-in for Unity's Gizmos: keeps what was drawn in a list.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static readonly List<GizmoShape> Drawn = new List<GizmoShape>();
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Drawn.Add(new GizmoShape { kind = "Line", a = matrix.MultiplyPoint3x4(from), b = matrix.MultiplyPoint3x4(to), color = color });
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Drawn.Add(new GizmoShape { kind = "WireSphere", a = matrix.MultiplyPoint3x4(center), b = Vector3.one * radius, color = color });
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Drawn.Add(new GizmoShape { kind = "WireCube", a = matrix.MultiplyPoint3x4(center), b = Vector3.Scale(matrix.scale, size), color = color });
        }
    }
}
