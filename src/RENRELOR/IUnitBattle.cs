namespace RENRELOR
{
    /// <summary>
    /// Shares ID with IUnitHangar; MainData answers both from one array.
    /// </summary>
    public interface IUnitBattle
    {
        int ID { get; }
        UnitSettings Settings { get; }
        UnitUpgrades Upgrades { get; }
    }
}
