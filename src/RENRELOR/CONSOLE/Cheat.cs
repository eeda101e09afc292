/*
 * Names the console cheats, from CameraMode to PostProcess, as enum values.
 */
namespace RENRELOR.CONSOLE
{
    public enum Cheat
    {
        CameraMode,
        CameraSmooth,
        DebugTeams,
        PostProcess
    }
}
