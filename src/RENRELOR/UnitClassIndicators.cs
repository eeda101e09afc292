using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// The class markers over the units: a destroyed unit's marker is taken off.
    /// </summary>
    public class UnitClassIndicators : StaticBehaviour, IUnitClassIndicators
    {
        private readonly Dictionary<int, int> destroyed = new Dictionary<int, int>();

        public override StaticType StaticType { get { return StaticType.UnitClassIndicators; } }

        public Dictionary<int, int> Destroyed { get { return destroyed; } }

        public void UnitDestroyed(int playerId, int unitId)
        {
            destroyed[playerId] = unitId;
        }
    }
}
