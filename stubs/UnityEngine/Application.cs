// Stand-in for Unity's Application; the platform is the host's to set.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent-data");
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>
        /// Always false here, unlike Unity's Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
    }
}
