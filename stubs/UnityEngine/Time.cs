// Stand-in for UnityEngine.Time (Unity engine): game time, advanced by the frame loop's fixed step.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_Unscaled, s_LevelLoadTime;
        internal static int s_Frame;

        public static float time { get { return s_Time; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static float deltaTime { get { return FrameLoop.fixedStep * timeScale; } }
        public static float unscaledDeltaTime { get { return FrameLoop.fixedStep; } }
        /// <summary>Loop time, not wall-clock time, so that runs repeat.</summary>
        public static float realtimeSinceStartup { get { return s_Unscaled; } }
        /// <summary>The loop runs one FixedUpdate a frame.</summary>
        public static float fixedDeltaTime { get { return FrameLoop.fixedStep; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_Frame; } }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_LevelLoadTime = 0f;
            s_Frame = 0;
            timeScale = 1f;
        }
    }
}
