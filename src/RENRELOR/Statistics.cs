/*
 * Keeps one StatisticItem per parameter, each created the first time it is needed. Only Kills is
 * filled here, on Drown messages whose attacker is the battle controller's current unit.
 * GetStatByParameter returns null for a parameter that has no item yet.
 */
using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// The local player's battle statistics: a kill is counted when GameController reports that
    /// the current unit drowned another.
    /// </summary>
    public class Statistics : StaticBehaviour, IStatistics
    {
        private readonly Dictionary<StatisticParameter, StatisticItem> items = new Dictionary<StatisticParameter, StatisticItem>();

        public override StaticType StaticType { get { return StaticType.Statistics; } }

        public IStatisticItem GetStatByParameter(StatisticParameter parameter)
        {
            StatisticItem item;
            // Returns null, not zero, before the first kill, so callers must check.
            return items.TryGetValue(parameter, out item) ? item : null;
        }

        public override void Reaction(Message message, params object[] parameters)
        {
            if (message != Message.Drown) return;
            IUnitBehaviour attacker = parameters.Get<IUnitBehaviour>(0);
            // Compares by reference against the current unit, so kills by other units are ignored.
            if (attacker == null || attacker != StaticContainer.BattleController.CurrentUnit) return;
            StatisticItem kills;
            if (!items.TryGetValue(StatisticParameter.Kills, out kills))
            {
                kills = new StatisticItem(StatisticParameter.Kills);
                items.Add(StatisticParameter.Kills, kills);
            }
            // Each qualifying Drown adds exactly one.
            kills.Value++;
        }
    }
}
