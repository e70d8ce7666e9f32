// Stand-in for the Unity engine's UnityEngine.Caching: the asset bundle cache, always ready and empty.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static bool CleanCache() { return true; }
    }
}
