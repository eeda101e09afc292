using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Where a unit aims, and the enemy there if any.
    /// </summary>
    public class AimPointInfo
    {
        public Vector3 point;
        public RaycastHit hit;

        public AimPointInfo()
        {
        }

        public AimPointInfo(Vector3 point, RaycastHit hit, IUnitBehaviour target)
        {
            this.point = point;
            this.hit = hit;
            Target = target;
        }

        public IUnitBehaviour Target { get; private set; }

        public void SetTarget(IUnitBehaviour target)
        {
            Target = target;
        }
    }
}
