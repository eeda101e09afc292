/*
 * Nests an animation type enum whose only value is Size.
 */
namespace TelroNo
{
    public static class PSYAnimation
    {
        public enum Type
        {
            Size
        }
    }
}
