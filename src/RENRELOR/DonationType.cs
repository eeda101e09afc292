/*
 * Names the kinds of bank offers IBank.TypeExists can check for.
 */
namespace RENRELOR
{
    public enum DonationType
    {
        Sale,
        Premium,
        Gold,
        Silver,
        Units,
        Actions
    }
}
