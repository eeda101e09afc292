/*
 * Names three windows: end of battle, loader and unit selection.
 */
namespace RENRELOR
{
    public enum PSYWindow
    {
        EndBattle,
        Loader,
        UnitSelection
    }
}
