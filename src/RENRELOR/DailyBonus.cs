namespace RENRELOR
{
    /// <summary>
    /// One day's award as the server gives it; ToParam hands the item its day, amount, currency
    /// and whether it is today's and taken.
    /// </summary>
    public class DailyBonus : IUIDailyBonus
    {
        public int Day { get; set; }
        public CurrencyValue Award { get; set; }
        public bool Taken { get; set; }
        public bool Current { get; set; }

        public PSYParams ToParam()
        {
            return PSYParams.New(Day, Award, Taken, Current);
        }
    }
}
