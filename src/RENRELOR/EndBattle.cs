/*
 * An end-of-battle record whose result, place, damage and kills are set once in the constructor
 * and read through IUIEndBattle; Printer formats it from these four.
 */
namespace RENRELOR
{
    public class EndBattle : IUIEndBattle
    {
        public EndBattle(BattleResult result, int place, int damage, int kills)
        {
            Result = result;
            Place = place;
            Damage = damage;
            Kills = kills;
        }

        public BattleResult Result { get; private set; }
        public int Place { get; private set; }
        public int Damage { get; private set; }
        public int Kills { get; private set; }
    }
}
