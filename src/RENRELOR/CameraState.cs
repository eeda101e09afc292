/*
 * Names the camera's zoom and default states, with explicit values 1 and 2.
 */
namespace RENRELOR
{
    public enum CameraState
    {
        Zoom = 1,
        Default = 2
    }
}
