/*
 * Empty base for the data Dispatcher passes to each handler.
 */
namespace RENRELOR
{
    public class EventInfo
    {
    }
}
