namespace RENRELOR
{
    public enum EventId
    {
        PlayerDisconnected,
        TankJoinedBattle,
        TankKilled,
        TeamScoreChanged
    }
}
