/*
 * Contract that BattleController fulfils: units by player id, the local unit, battle statistics
 * and team lookups.
 */
using System.Collections.Generic;

namespace RENRELOR
{
    public interface IBattleController : IStatic
    {
        Dictionary<int, VehicleController> Units { get; }
        IUnitBehaviour CurrentUnit { get; }
        GameStat GameStat { get; }
        IUnitBehaviour GetUnitByPlayerID(int playerId);
        IUnitBehaviour[] GetUnitsByTeam(int team);
    }
}
