namespace RENRELOR
{
    public interface IUnitBehaviour
    {
        int Team { get; }
        bool IsAvailable { get; }
        bool IsMine { get; }
        UnitSettings Settings { get; }
        TankData Data { get; }
        IUnitBattle UnitBattle { get; }
    }
}
