namespace RENRELOR
{
    /// <summary>
    /// The battle's statistics as BattleController hands them on at the battle's end.
    /// </summary>
    public class GameStat
    {
    }
}
