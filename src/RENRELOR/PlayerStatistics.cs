using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// A player's statistics as the server gives them.
    /// </summary>
    public class PlayerStatistics : IUIStatistics
    {
        public bool Me { get; set; }
        public int Rating { get; set; }
        public int Chevron { get; set; }
        public int Rank { get; set; }
        public Clamper Exp { get; set; }
        public List<IUIStatItem> StatisticItemsTop { get; set; }
        public List<IUIStatItem> StatisticItemsLines { get; set; }
    }
}
