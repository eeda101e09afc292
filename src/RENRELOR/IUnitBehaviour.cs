using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Combines ICollider, ISender and ISubscriber. HPSystem and Weapon are typed only as ISender,
    /// so callers can subscribe to them but not call their other members.
    /// </summary>
    public interface IUnitBehaviour : ICollider, ISender, ISubscriber
    {
        bool IsAvailable { get; }
        bool IsBot { get; }
        UnitSettings Settings { get; }
        TankData Data { get; }
        IUnitBattle UnitBattle { get; }
        Transform Transform { get; }
        Transform Turret { get; }
        Transform Cannon { get; }
        Transform CannonEnd { get; }
        Transform ShotPoint { get; }
        Transform CameraPoint { get; }
        int EnemyLayerMask { get; }
        int CheckObstacleMask { get; }
        ISight Aimer { get; }
        IAimingBehaviour AimingBehaviour { get; }
        ISender HPSystem { get; }
        ISender Weapon { get; }
        void SetMarkedStatus(bool marked, bool byMine);
    }
}
