/*
 * Dispatcher event data carrying a single int in int1.
 */
namespace RENRELOR
{
    public class EventInfo_I : EventInfo
    {
        public int int1;

        public EventInfo_I(int int1)
        {
            this.int1 = int1;
        }
    }
}
