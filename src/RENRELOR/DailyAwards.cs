/*
 * Implements IUIDailyAwards with a settable list of daily bonus entries.
 */
using System.Collections.Generic;

namespace RENRELOR
{
    public class DailyAwards : IUIDailyAwards
    {
        public List<IUIDailyBonus> Days { get; set; }
    }
}
