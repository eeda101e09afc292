namespace RENRELOR
{
    /// <summary>
    /// Reaction gets every message; implementations return early on the ones they skip.
    /// </summary>
    public interface ISubscriber
    {
        string Description { get; set; }
        void Reaction(Message message, params object[] parameters);
    }
}
