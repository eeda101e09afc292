/*
 * Contract of DevelopmentData: a debug flag and the platform name.
 */
namespace RENRELOR
{
    public interface IDevelopmentData : IStatic
    {
        bool DebugOn { get; }
        string Platform { get; }
    }
}
