// Stand-in for Unity's QualitySettings.
namespace UnityEngine
{
    /// <summary>
    /// Stores the level; nothing applied.
    /// </summary>
    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }
}
