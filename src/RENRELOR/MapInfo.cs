namespace RENRELOR
{
    public class MapInfo
    {
        public int ID { get; set; }
    }
}
