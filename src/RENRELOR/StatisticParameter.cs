/*
 * Kinds of statistic: damage and kills.
 */
namespace RENRELOR
{
    public enum StatisticParameter
    {
        Damage,
        Kills
    }
}
