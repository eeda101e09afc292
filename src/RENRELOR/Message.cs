namespace RENRELOR
{
    public enum Message
    {
        Button,
        CapturedBase,
        Cheat,
        Disconnected,
        Drown,
        EnableCursor,
        LayoutRequest,
        MessageBoxResult,
        PlayerConnected,
        PrepareToEndBattle,
        ScoreUpdate,
        Timeout,
        UnitBattleCreated,
        UnitBattleDestroyed,
        UnitBattleSelected
    }
}
