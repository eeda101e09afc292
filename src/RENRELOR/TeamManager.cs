using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// The team list's view of aiming: which units are aimed at, and whether by the own unit.
    /// </summary>
    public class TeamManager : StaticBehaviour, ITeamManager
    {
        private readonly Dictionary<IUnitBehaviour, bool> aimed = new Dictionary<IUnitBehaviour, bool>();

        public override StaticType StaticType { get { return StaticType.TeamManager; } }

        public Dictionary<IUnitBehaviour, bool> Aimed { get { return aimed; } }

        public void UnitAimed(IUnitBehaviour target, bool byMine)
        {
            aimed[target] = byMine;
        }
    }
}
