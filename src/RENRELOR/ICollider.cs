/*
 * Reports whether a collider's owner is the local player's, and its team.
 */
namespace RENRELOR
{
    public interface ICollider
    {
        bool IsMine { get; }
        int Team { get; }
    }
}
