// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad is ever ready, and one asked for never pays out.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public bool pause { get; set; }
        public string gamerSid { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return false; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return false; } }
        public static bool testMode { get; set; }

        public static void Initialize(string appId) { Initialize(appId, false); }
        public static void Initialize(string appId, bool testMode) { Advertisement.testMode = testMode; isInitialized = true; }

        public static bool isReady() { return false; }
        public static bool isReady(string zoneId) { return false; }

        public static void Show() { Show(null, null); }
        public static void Show(string zoneId) { Show(zoneId, null); }
        /// Shows nothing; the callback hears Failed at once.
        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
        }
    }
}
