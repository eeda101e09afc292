/*
 * Holds a clan's name as a settable property.
 */
namespace RENRELOR
{
    public class Clan
    {
        public string Name { get; set; }
    }
}
