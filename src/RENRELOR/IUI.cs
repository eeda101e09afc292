namespace RENRELOR
{
    /// <summary>
    /// IsSteam is read-only; EnableListener takes true or false.
    /// </summary>
    public interface IUI : IStatic
    {
        bool IsSteam { get; }
        void EnableListener(bool value);
    }
}
