namespace RENRELOR
{
    /// <summary>
    /// Printer formats these four values as one line.
    /// </summary>
    public interface IUIEndBattle
    {
        BattleResult Result { get; }
        int Place { get; }
        int Damage { get; }
        int Kills { get; }
    }
}
