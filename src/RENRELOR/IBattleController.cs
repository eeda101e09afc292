using System.Collections.Generic;

namespace RENRELOR
{
    public interface IBattleController : IStatic
    {
        Dictionary<int, IUnitBehaviour> Units { get; }
        IUnitBehaviour CurrentUnit { get; }
        GameStat GameStat { get; }
        IUnitBehaviour GetUnitByPlayerID(int playerId);
        List<IUnitBehaviour> GetUnitsByTeam(int team);
    }
}
