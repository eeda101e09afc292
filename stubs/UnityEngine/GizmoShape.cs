// Stand-in record of one gizmo drawn (nothing is rendered): world-space ends or centre and size.
namespace UnityEngine
{
    public struct GizmoShape
    {
        public string kind;
        public Vector3 a;
        public Vector3 b;
        public Color color;
    }
}
