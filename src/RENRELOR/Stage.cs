/*
 * Battle stage: waiting or battle.
 */
namespace RENRELOR
{
    public enum Stage
    {
        Waiting,
        Battle
    }
}
