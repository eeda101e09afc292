namespace RENRELOR
{
    /// <summary>
    /// Looks up one item per StatisticParameter.
    /// </summary>
    public interface IStatistics : IStatic
    {
        IStatisticItem GetStatByParameter(StatisticParameter parameter);
    }
}
