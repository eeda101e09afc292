/*
 * A service that hands out the one SocialService created with it. Platform is static, so all
 * instances share it.
 */
namespace RENRELOR
{
    public class SocialSettings : StaticBehaviour, ISocialSettings
    {
        private readonly ISocialService service = new SocialService();

        public static SocialPlatform Platform { get; set; }

        public override StaticType StaticType { get { return StaticType.SocialSettings; } }

        public ISocialService GetSocialService()
        {
            return service;
        }
    }
}
