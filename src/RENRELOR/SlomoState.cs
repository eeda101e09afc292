/*
 * Slow-motion state: none or full.
 */
namespace RENRELOR
{
    public enum SlomoState
    {
        None,
        Full
    }
}
