using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// Read-only here; DailyAwards adds a setter for the same list.
    /// </summary>
    public interface IUIDailyAwards
    {
        List<IUIDailyBonus> Days { get; }
    }
}
