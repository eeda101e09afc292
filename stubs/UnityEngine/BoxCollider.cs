// Stand-in for Unity's BoxCollider: an oriented box hit from outside.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 h = size / 2;
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
                return b;
            }
        }

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 origin = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - center - origin;
            Vector3 h = size / 2;
            float enter = float.MinValue, exit = float.MaxValue;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
                float d = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
                float e = i == 0 ? h.x : i == 1 ? h.y : h.z;
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < -e || o > e) return false;
                    continue;
                }
                float t1 = (-e - o) / d, t2 = (e - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    axis = i;
                }
                if (t2 < exit) exit = t2;
            }
            if (axis < 0 || enter > exit || enter < 0) return false;
            Vector3 local = origin + dir * enter;
            Vector3 point = transform.TransformPoint(local + center);
            float distance = (point - ray.origin).magnitude;
            if (distance > maxDistance) return false;
            Vector3 n = axis == 0 ? Vector3.right * Mathf.Sign(local.x) : axis == 1 ? Vector3.up * Mathf.Sign(local.y) : Vector3.forward * Mathf.Sign(local.z);
            hitInfo = new RaycastHit { point = point, normal = transform.TransformDirection(n), distance = distance, collider = this };
            return true;
        }
    }
}
