// Stand-in for the sign-in service behind SocialSettings: nobody is ever signed in.
namespace RENRELOR
{
    public class SocialService : ISocialService
    {
        public string Uid()
        {
            return string.Empty;
        }
    }
}
