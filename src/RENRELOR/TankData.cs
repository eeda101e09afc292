/*
 * Carries the data a battle vehicle is created from. The constructor copies each argument into the
 * field of the same name, with no checks.
 */
namespace RENRELOR
{
    /// <summary>
    /// What a vehicle in battle is made from: its player and the unit's battle settings.
    /// </summary>
    public class TankData
    {
        public string playerName;
        public int level;
        public string countryCode;
        public bool isNewbie;
        public SocialPlatform platform;
        public string uId;
        public UnitSettings settings;
        public int camouflageId;
        public int decalId;
        public int teamId;
        public bool hideFlag;
        /// <summary>
        /// An integer here, while ProfileInfo.playerId is a long.
        /// </summary>
        public int playerId;
        public bool isVip;
        public string clanName;
        /// <summary>
        /// Only the reference is stored; the object is shared with the caller.
        /// </summary>
        public IUnitBattle unitBattle;

        /// <summary>
        /// Accepts null for any reference argument and stores it as given.
        /// </summary>
        public TankData(string playerName, int level, string countryCode, bool isNewbie, SocialPlatform platform, string uId,
            UnitSettings settings, int camouflageId, int decalId, int teamId, bool hideFlag, int playerId, bool isVip,
            string clanName, IUnitBattle unitBattle)
        {
            this.playerName = playerName;
            this.level = level;
            this.countryCode = countryCode;
            this.isNewbie = isNewbie;
            this.platform = platform;
            this.uId = uId;
            this.settings = settings;
            this.camouflageId = camouflageId;
            this.decalId = decalId;
            this.teamId = teamId;
            this.hideFlag = hideFlag;
            this.playerId = playerId;
            this.isVip = isVip;
            this.clanName = clanName;
            this.unitBattle = unitBattle;
        }
    }
}
