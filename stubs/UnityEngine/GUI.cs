// Stand-in for Unity's immediate-mode GUI, Gizmos and Profiler: they draw nothing and answer plain values.
namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public bool wordWrap;
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        /// Never clicked.
        public static bool Button(Rect position, string text) { return false; }
        public static void Box(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) { return false; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// Heap sizes come from the .NET runtime.
    public static class Profiler
    {
        public static bool enabled { get; set; }
        public static uint usedHeapSize { get { return (uint)System.Math.Min(System.GC.GetTotalMemory(false), uint.MaxValue); } }
        public static uint GetMonoHeapSize() { return (uint)System.Math.Min(System.GC.GetGCMemoryInfo().HeapSizeBytes, uint.MaxValue); }
        public static uint GetMonoUsedSize() { return usedHeapSize; }
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}
