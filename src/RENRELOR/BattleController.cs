/*
 * Registers each vehicle announced by UnitBattleCreated, keyed by its player id, and remembers the
 * local one as CurrentUnit. Registration happens only in Reaction, after Start has subscribed to
 * GameManager, so vehicles created before Start runs are not recorded.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENRELOR
{
    /// <summary>
    /// The units in battle by player id, and the local player's current unit.
    /// </summary>
    public class BattleController : StaticBehaviour, IBattleController
    {
        private readonly Dictionary<int, VehicleController> units = new Dictionary<int, VehicleController>();
        private readonly GameStat gameStat = new GameStat();

        public override StaticType StaticType { get { return StaticType.BattleController; } }

        public Dictionary<int, VehicleController> Units { get { return units; } }
        public IUnitBehaviour CurrentUnit { get; private set; }
        public GameStat GameStat { get { return gameStat; } }

        private void Start()
        {
            StaticType.GameManager.AddSubscriber(this);
        }

        public override void Reaction(Message message, params object[] parameters)
        {
            if (message != Message.UnitBattleCreated) return;
            VehicleController unit = parameters.Get<VehicleController>(0);
            // A second vehicle with the same player id replaces the first.
            units[unit.Data.playerId] = unit;
            if (unit.IsMine)
            {
                // Stays null until a vehicle of the local player arrives; a later one replaces it.
                CurrentUnit = unit;
            }
        }

        public IUnitBehaviour GetUnitByPlayerID(int playerId)
        {
            VehicleController unit;
            // An unknown player id gives null.
            return units.TryGetValue(playerId, out unit) ? unit : null;
        }

        /// <summary>
        /// The units of a team; team -1 gives every unit.
        /// </summary>
        public IUnitBehaviour[] GetUnitsByTeam(int team)
        {
            return units.Values.Where(u => team == -1 || u.Team == team).ToArray<IUnitBehaviour>();
        }
    }
}
