// Stand-in for the Unity engine's UnityEngine.Random: a System.Random behind the engine's calls.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random sRandom = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
        public static float value { get { return (float)sRandom.NextDouble(); } }
    }
}
