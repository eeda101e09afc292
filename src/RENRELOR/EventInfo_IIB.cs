/*
 * Dispatcher event data carrying two ints and a bool, all set by the constructor in that order.
 */
namespace RENRELOR
{
    public class EventInfo_IIB : EventInfo
    {
        public int int1;
        public int int2;
        public bool bool1;

        public EventInfo_IIB(int int1, int int2, bool bool1)
        {
            this.int1 = int1;
            this.int2 = int2;
            this.bool1 = bool1;
        }
    }
}
