/*
 * Names input axes: horizontal, vertical and three mouse axes.
 */
namespace RENRELOR
{
    public enum Axis
    {
        Horizontal,
        Vertical,
        Mouse_X,
        Mouse_Y,
        Mouse_Scroll
    }
}
