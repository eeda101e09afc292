/*
 * Player list service: a pedestal value, stats refresh, lookup by id.
 */
namespace RENRELOR
{
    public interface IPlayerListController : IStatic
    {
        int Pedestal { get; }
        void RefreshPlayersStats();
        IUIPlayer GetPlayer(int id);
    }
}
