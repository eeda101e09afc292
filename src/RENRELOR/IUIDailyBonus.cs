namespace RENRELOR
{
    /// <summary>
    /// ToParam packs the bonus into PSYParams for passing on.
    /// </summary>
    public interface IUIDailyBonus
    {
        bool Current { get; }
        PSYParams ToParam();
    }
}
