// Stand-in for UnityEngine.Caching (Unity engine): the download cache, always ready; nothing is kept.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }
        public static bool enabled { get { return true; } set { } }
        public static bool CleanCache() { return true; }
        public static bool IsVersionCached(string url, int version) { return false; }
    }
}
