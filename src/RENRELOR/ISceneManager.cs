namespace RENRELOR
{
    /// <summary>
    /// Exposes only the current map beyond the members of IStatic.
    /// </summary>
    public interface ISceneManager : IStatic
    {
        MapInfo CurrentMap { get; }
    }
}
