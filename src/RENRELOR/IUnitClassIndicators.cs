namespace RENRELOR
{
    /// <summary>
    /// UnitDestroyed takes the player id first, then the unit id.
    /// </summary>
    public interface IUnitClassIndicators : IStatic
    {
        void UnitDestroyed(int playerId, int unitId);
        void UnitAimed(IUnitBehaviour target);
    }
}
