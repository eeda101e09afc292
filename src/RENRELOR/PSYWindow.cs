namespace RENRELOR
{
    public enum PSYWindow
    {
        EndBattle,
        UnitSelection
    }
}
