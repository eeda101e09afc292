/*
 * Holds an offer id and an integer duration, both fixed once constructed.
 */
namespace RENRELOR
{
    public class VipOffer
    {
        public VipOffer(string id, int duration)
        {
            ID = id;
            Duration = duration;
        }

        public string ID { get; private set; }
        public int Duration { get; private set; }
    }
}
