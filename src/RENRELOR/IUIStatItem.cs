namespace RENRELOR
{
    /// <summary>
    /// ValueInt is an int, while IStatisticItem.Value is a float.
    /// </summary>
    public interface IUIStatItem
    {
        string Parameter { get; }
        int ValueInt { get; }
    }
}
