using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// The class markers over the units: the aimed unit's marker is shown, a destroyed unit's taken off.
    /// </summary>
    public class UnitClassIndicators : StaticBehaviour, IUnitClassIndicators
    {
        private readonly Dictionary<int, int> destroyed = new Dictionary<int, int>();

        public override StaticType StaticType { get { return StaticType.UnitClassIndicators; } }

        public Dictionary<int, int> Destroyed { get { return destroyed; } }

        public int Aimed { get; private set; } = -1;

        public void UnitAimed(IUnitBehaviour target)
        {
            Aimed = target.Data.playerId;
        }

        public void UnitDestroyed(int playerId, int unitId)
        {
            destroyed[playerId] = unitId;
        }
    }
}
