/*
 * Player profile: name, region, ID, balance, level calculator and battle-tutorial flag.
 */
namespace RENRELOR
{
    public interface IProfile : IStatic
    {
        LevelCalculator LevelCalculator { get; }
        bool BattleTutorialCompleted { get; set; }
        string PlayerName { get; }
        string Region { get; }
        Balance Balance { get; }
        long ID { get; }
    }
}
