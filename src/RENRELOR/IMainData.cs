/*
 * Data service giving hangar units and battle units by id.
 */
namespace RENRELOR
{
    public interface IMainData : IStatic
    {
        IUnitHangar[] HangarUnits { get; }
        IUnitHangar GetUnitHangar(int id);
        IUnitBattle GetUnitBattle(int id);
    }
}
