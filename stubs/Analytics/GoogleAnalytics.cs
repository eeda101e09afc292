// Stand-in for the Google Analytics SDK: keeps each item that it is sent.
using System.Collections.Generic;

public static class GoogleAnalytics
{
    public static readonly List<ItemHitBuilder> Items = new List<ItemHitBuilder>();

    public static void LogItem(ItemHitBuilder builder)
    {
        Items.Add(builder);
    }
}
