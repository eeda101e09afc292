/*
 * Aiming logic for a unit given in Init, holding its AimPoint.
 */
namespace RENRELOR
{
    public interface IAimingBehaviour : ISubscriber
    {
        AimPointInfo AimPoint { get; set; }
        void Init(IUnitBehaviour unit);
        void Aiming();
    }
}
