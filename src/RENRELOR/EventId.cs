/*
 * Names the events Dispatcher keeps handlers for and sends.
 */
namespace RENRELOR
{
    public enum EventId
    {
        ChangeZoomState,
        PlayerDisconnected,
        TankJoinedBattle,
        TankKilled,
        TargetAimed,
        TeamScoreChanged,
        ZoomStateChanged
    }
}
