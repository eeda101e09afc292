namespace RENRELOR
{
    /// <summary>
    /// The signed-in player's identity, as the server gives it.
    /// </summary>
    public static class ProfileInfo
    {
        public static string PlayerName { get; set; }
        public static string CountryCode { get; set; }
        public static bool IsNewbie { get; set; }
        public static bool isHideMyFlag { get; set; }
        public static long playerId { get; set; }
        public static bool IsPlayerVip { get; set; }
        public static Clan Clan { get; set; }

        /// <summary>
        /// Hands the profile to the data handler, which saves it on the server.
        /// </summary>
        public static void SaveToServer()
        {
            StaticType.DataHandler.Instance().Reaction(Message.DataRequest, DataType.Server, "saveProfile");
        }
    }
}
