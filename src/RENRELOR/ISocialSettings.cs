namespace RENRELOR
{
    /// <summary>
    /// Gives an ISocialService, from which Uid is read.
    /// </summary>
    public interface ISocialSettings : IStatic
    {
        ISocialService GetSocialService();
    }
}
