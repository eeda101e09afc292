/*
 * Event data with no fields, for events needing only their EventId.
 */
namespace RENRELOR
{
    public class EventInfo_SimpleEvent : EventInfo
    {
    }
}
