namespace RENRELOR
{
    /// <summary>
    /// ID is an int here, unlike IProfile.ID, which is a long.
    /// </summary>
    public interface IUIPlayer
    {
        int ID { get; }
        string Name { get; }
        int Team { get; }
    }
}
