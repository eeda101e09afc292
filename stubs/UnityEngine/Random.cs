// Stand-in for Unity's Random: the same seed gives the same sequence.
namespace UnityEngine
{
    /// <summary>
    /// Seeds give other sequences than Unity's own generator.
    /// </summary>
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float value
        {
            get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            return max > min ? min + generator.Next(max - min) : min;
        }
    }
}
