/*
 * An empty enum: it names no values, so only a cast produces one.
 */
namespace TelroNo
{
    public enum SocialType
    {
    }
}
