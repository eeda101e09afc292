/*
 * One statistic: a fixed parameter and a float value that callers update.
 */
namespace RENRELOR
{
    public class StatisticItem : IStatisticItem
    {
        public StatisticItem(StatisticParameter parameter)
        {
            Parameter = parameter;
        }

        public StatisticParameter Parameter { get; private set; }
        public float Value { get; set; }
    }
}
