/*
 * Passes an ItemHitBuilder unchanged to GoogleAnalytics.LogItem.
 */
namespace RENRELOR
{
    public static class GoogleAnalyticsWrapper
    {
        public static void LogItem(ItemHitBuilder builder)
        {
            GoogleAnalytics.LogItem(builder);
        }
    }
}
