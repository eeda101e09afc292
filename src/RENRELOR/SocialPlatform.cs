/*
 * Declares no members, so only its default zero value exists.
 */
namespace RENRELOR
{
    public enum SocialPlatform
    {
    }
}
