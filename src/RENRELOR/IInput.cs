/*
 * Input service telling whether the game runs on mobile.
 */
namespace RENRELOR
{
    public interface IInput : IStatic
    {
        bool IsMobile { get; }
    }
}
