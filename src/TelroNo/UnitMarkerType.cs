/*
 * The kinds of unit marker; options switch each on or off.
 */
namespace TelroNo
{
    public enum UnitMarkerType
    {
        Nick,
        Flag,
        HP,
        Level,
        Class,
        UnitName
    }
}
