// Stand-in for Unity's Collider: a shape that Physics queries and rays can hit.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        bool isEnabled = true;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public abstract Bounds bounds { get; }

        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
    }
}
