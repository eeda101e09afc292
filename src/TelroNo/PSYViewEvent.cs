/*
 * Pointer events a view can report: click, press, enter and leave.
 */
namespace TelroNo
{
    public enum PSYViewEvent
    {
        Click,
        MouseDown,
        MouseIn,
        MouseOut
    }
}
