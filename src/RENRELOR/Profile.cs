/*
 * A profile service. Name and id are read from static ProfileInfo at each access, so they follow
 * its changes. The tutorial flag and region are set on this object. The balance and level
 * calculator are created once with the profile and kept for its lifetime.
 */
namespace RENRELOR
{
    /// <summary>
    /// The player's profile as the server gives it.
    /// </summary>
    public class Profile : StaticBehaviour, IProfile
    {
        private readonly LevelCalculator levelCalculator = new LevelCalculator();

        public override StaticType StaticType { get { return StaticType.Profile; } }

        public LevelCalculator LevelCalculator { get { return levelCalculator; } }
        public bool BattleTutorialCompleted { get; set; }
        public string PlayerName { get { return ProfileInfo.PlayerName; } }
        public string Region { get; set; }
        public Balance Balance { get; } = new Balance();
        public long ID { get { return ProfileInfo.playerId; } }
    }
}
