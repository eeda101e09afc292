/*
 * Tells why a window opened: unit selection, input, or battle end.
 */
namespace RENRELOR
{
    public enum WindowShowCause
    {
        UnitSelection,
        UserInput,
        BattleEnd
    }
}
