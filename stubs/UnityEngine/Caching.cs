// Stand-in for UnityEngine.Caching (Unity engine): the download cache, always ready; nothing is kept.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }
    }
}
