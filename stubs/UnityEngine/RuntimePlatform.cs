// Stand-in for Unity's RuntimePlatform.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }
}
