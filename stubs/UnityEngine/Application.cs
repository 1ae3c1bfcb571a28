// Stand-in for UnityEngine.Application (Unity engine): the data root, a desktop platform, scene loading through the Player's hook, and Quit.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Builds a scene's root objects; set by the Player. LoadLevel calls it after destroying the old scene.</summary>
        public static Action<string> sceneLoader;
        internal static string s_LoadedLevel = "";
        private static string s_DataPath;

        public static string loadedLevelName { get { return s_LoadedLevel; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }

        /// <summary>The data root: env GAME_DATA, else the nearest folder upward (from the working folder, then this assembly's) holding AssetBundles or Game.csproj.</summary>
        public static string dataPath
        {
            get
            {
                if (s_DataPath == null) s_DataPath = FindDataRoot();
                return s_DataPath;
            }
        }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { return dataPath; } }

        private static string FindDataRoot()
        {
            string env = Environment.GetEnvironmentVariable("GAME_DATA");
            if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env).TrimEnd('/', '\\');
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "AssetBundles")) || File.Exists(Path.Combine(d.FullName, "Game.csproj")))
                        return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        public static void LoadLevel(string name) { FrameLoop.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(() => FrameLoop.LoadLevel(name)); }

        /// <summary>Ends the loop (FrameLoop.quitRequested) and saves PlayerPrefs.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            FrameLoop.quitRequested = true;
        }

        /// <summary>No browser here: the address is only logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }
}
