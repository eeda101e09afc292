/*
 * Names a battle's outcome, as EndBattle carries it in Result.
 */
namespace RENRELOR
{
    public enum BattleResult
    {
        Draw,
        Defeat,
        Victory
    }
}
