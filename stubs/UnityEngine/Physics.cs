// Stand-in for Unity's Physics: queries over the scene's enabled colliders (overlaps use their bounds).
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Host.Components<Collider>()
                .Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && c.bounds.SqrDistance(position) <= radius * radius)
                .ToArray();
        }
    }
}
