namespace RENRELOR.CONSOLE
{
    public enum Cheat
    {
        DebugTeams
    }
}
