namespace RENRELOR
{
    /// <summary>
    /// Value is a float; round it where a whole count is needed.
    /// </summary>
    public interface IStatisticItem
    {
        float Value { get; }
    }
}
