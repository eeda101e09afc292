/*
 * The game controller service, an IStatic with no members of its own.
 */
namespace RENRELOR
{
    public interface IGameController : IStatic
    {
    }
}
