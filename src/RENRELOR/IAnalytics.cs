/*
 * The analytics service, an IStatic adding no members of its own.
 */
namespace RENRELOR
{
    public interface IAnalytics : IStatic
    {
    }
}
