// Stand-in for Unity's Physics: queries over the scene's enabled colliders (overlaps use their bounds).
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Colliders are tested one by one with no spatial structure; Raycast keeps the nearest hit.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Host.Components<Collider>().Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                RaycastHit hit;
                if (c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Host.Components<Collider>()
                .Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && c.bounds.SqrDistance(position) <= radius * radius)
                .ToArray();
        }
    }
}
