using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// Exp is a Clamper, so its Percent gives progress between its bounds.
    /// </summary>
    public interface IUIStatistics
    {
        bool Me { get; }
        int Rating { get; }
        int Chevron { get; }
        int Rank { get; }
        Clamper Exp { get; }
        List<IUIStatItem> StatisticItemsTop { get; }
        List<IUIStatItem> StatisticItemsLines { get; }
    }
}
