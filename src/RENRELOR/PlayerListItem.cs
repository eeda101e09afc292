/*
 * One player's entry in the player list: id, name, team and kills.
 */
namespace RENRELOR
{
    public class PlayerListItem : IUIPlayer
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Team { get; set; }
        public int Kills { get; set; }
    }
}
