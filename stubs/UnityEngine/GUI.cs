// Stand-in for Unity's immediate-mode GUI, Gizmos and Profiler: they draw nothing and answer plain values.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        /// Never clicked.
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// Heap sizes come from the .NET runtime.
    public static class Profiler
    {
        public static bool enabled { get; set; }
        public static uint usedHeapSize { get { return (uint)System.Math.Min(System.GC.GetTotalMemory(false), uint.MaxValue); } }
        public static uint GetMonoHeapSize() { return (uint)System.Math.Min(System.GC.GetGCMemoryInfo().HeapSizeBytes, uint.MaxValue); }
        public static uint GetMonoUsedSize() { return usedHeapSize; }
    }
}
