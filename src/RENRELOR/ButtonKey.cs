/*
 * Names buttons, such as Cursor, Next or Zoom, as enum values.
 */
namespace RENRELOR
{
    public enum ButtonKey
    {
        Cursor,
        CameraAlign,
        Next,
        Spectator,
        Zoom
    }
}
