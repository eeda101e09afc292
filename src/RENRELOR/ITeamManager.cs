namespace RENRELOR
{
    /// <summary>
    /// Same method name as IUnitClassIndicators.UnitAimed, but with an added byMine flag.
    /// </summary>
    public interface ITeamManager : IStatic
    {
        void UnitAimed(IUnitBehaviour target, bool byMine);
    }
}
