/*
 * Dispatcher event data carrying a single bool in bool1.
 */
namespace RENRELOR
{
    public class EventInfo_B : EventInfo
    {
        public bool bool1;

        public EventInfo_B(bool bool1)
        {
            this.bool1 = bool1;
        }
    }
}
