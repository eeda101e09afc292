namespace RENRELOR
{
    public enum StaticType
    {
        BaseDispatcher,
        BattleController,
        BattleServer,
        BuffDispatcher,
        Connector,
        Console,
        GameController,
        GameManager,
        Input,
        MainData,
        Master,
        MusicDispatcher,
        PlayerListController,
        Profile,
        SocialSettings,
        Statistics,
        TeamManager,
        UI,
        UnitClassIndicators
    }
}
