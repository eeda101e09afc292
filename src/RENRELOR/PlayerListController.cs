/*
 * Keeps one PlayerListItem per player id, built from the battle controller's units. Each refresh
 * adds missing ids and overwrites name and team, and it leaves kills as they are. Kills rise on
 * Drown messages for the attacker's player. Pedestal and GetPlayer refresh before they read.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENRELOR
{
    /// <summary>
    /// The battle's players by id with their kills; Pedestal is the local player's place by kills.
    /// </summary>
    public class PlayerListController : StaticBehaviour, IPlayerListController
    {
        /// <summary>
        /// Nothing here removes entries, so players stay listed with their kills after their unit
        /// is gone.
        /// </summary>
        private readonly Dictionary<int, PlayerListItem> players = new Dictionary<int, PlayerListItem>();

        public override StaticType StaticType { get { return StaticType.PlayerListController; } }

        public int Pedestal
        {
            get
            {
                RefreshPlayersStats();
                IUnitBehaviour own = StaticContainer.BattleController == null ? null : StaticContainer.BattleController.CurrentUnit;
                PlayerListItem mine;
                // With no local unit, or one that is not listed, the result is the list size,
                // which is last place.
                if (own == null || !players.TryGetValue(own.Data.playerId, out mine)) return players.Count;
                // Ties share a place. For kills 5, 3, 3 and 1, with the local player on 3, only
                // one player has more, so the result is 2.
                return 1 + players.Values.Count(p => p.Kills > mine.Kills);
            }
        }

        public void RefreshPlayersStats()
        {
            // Without a battle controller, the list is left as it is.
            if (StaticContainer.BattleController == null) return;
            foreach (IUnitBehaviour unit in StaticContainer.BattleController.Units.Values)
            {
                PlayerListItem item;
                if (!players.TryGetValue(unit.Data.playerId, out item))
                {
                    item = new PlayerListItem { ID = unit.Data.playerId };
                    players.Add(item.ID, item);
                }
                item.Name = unit.Data.playerName;
                item.Team = unit.Team;
            }
        }

        public IUIPlayer GetPlayer(int id)
        {
            RefreshPlayersStats();
            PlayerListItem item;
            return players.TryGetValue(id, out item) ? item : null;
        }

        public override void Reaction(Message message, params object[] parameters)
        {
            if (message != Message.Drown) return;
            IUnitBehaviour attacker = parameters.Get<IUnitBehaviour>(0);
            if (attacker == null) return;
            // Refreshing first puts the attacker's id in the dictionary before its count is
            // raised.
            RefreshPlayersStats();
            players[attacker.Data.playerId].Kills++;
        }
    }
}
