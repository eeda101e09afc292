/*
 * Contract of GameManager: local team, main vehicle, and creating vehicles.
 */
namespace RENRELOR
{
    public interface IGameManager : IStatic
    {
        int Team { get; set; }
        void SetMainVehicle(IUnitBattle unitBattle);
        IUnitBehaviour CreateVehicle(TankData data, int unitId, bool isMine);
    }
}
