// Stand-in for Unity's Camera: keeps its settings; nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float farClipPlane { get; set; } = 1000;
        public int cullingMask { get; set; } = -1;
    }
}
