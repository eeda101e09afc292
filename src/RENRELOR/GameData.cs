using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// The server's lists as it sends them (each entry a dictionary), and whether they came.
    /// </summary>
    public static class GameData
    {
        public static bool ServerDataReceived { get; set; }
        public static List<object> bankOffersList { get; set; }
        public static List<object> vipsOffersList { get; set; }
        public static List<object> products { get; set; }
        public static Dictionary<string, object> socialPrices { get; set; }
    }
}
