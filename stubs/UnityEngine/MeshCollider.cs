// Stand-in for Unity's MeshCollider: a ray hits a triangle only from its front (clockwise) side.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        public override Bounds bounds
        {
            get
            {
                Vector3[] v = sharedMesh.vertices;
                Bounds b = new Bounds(v.Length > 0 ? transform.TransformPoint(v[0]) : transform.position, Vector3.zero);
                foreach (Vector3 p in v) b.Encapsulate(transform.TransformPoint(p));
                return b;
            }
        }

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices;
            int[] t = sharedMesh.triangles;
            for (int i = 0; i < v.Length; i++) v[i] = transform.TransformPoint(v[i]);
            Vector3 dir = ray.direction;
            bool found = false;
            float best = maxDistance;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = v[t[i]];
                Vector3 e1 = v[t[i + 1]] - a, e2 = v[t[i + 2]] - a;
                Vector3 n = Vector3.Cross(e1, e2);
                if (Vector3.Dot(dir, n) >= 0) continue;
                Vector3 p = Vector3.Cross(dir, e2);
                float inv = 1f / Vector3.Dot(e1, p);
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, p) * inv;
                if (u < 0 || u > 1) continue;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(dir, q) * inv;
                if (w < 0 || u + w > 1) continue;
                float distance = Vector3.Dot(e2, q) * inv;
                if (distance < 0 || distance > best) continue;
                best = distance;
                found = true;
                hitInfo = new RaycastHit
                {
                    point = ray.GetPoint(distance),
                    normal = n.normalized,
                    distance = distance,
                    triangleIndex = i / 3,
                    barycentricCoordinate = new Vector3(1 - u - w, u, w),
                    collider = this
                };
            }
            return found;
        }
    }
}
