/*
 * Dispatcher event data carrying two ints, set together by the constructor.
 */
namespace RENRELOR
{
    public class EventInfo_II : EventInfo
    {
        public int int1;
        public int int2;

        public EventInfo_II(int int1, int int2)
        {
            this.int1 = int1;
            this.int2 = int2;
        }
    }
}
