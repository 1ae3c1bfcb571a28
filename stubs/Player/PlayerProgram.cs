// Stand-in for the Unity player (Unity engine): knows the root objects of the game's scenes, loads Login,
// runs the frame loop and takes a person's touches as commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace GamePlayer
{
    public static class PlayerProgram
    {
        /// <summary>
        /// The root objects of each scene the code loads: each root is named after the class it carries,
        /// or given as prefab JSON when the scene sets values the code cannot run without.
        /// </summary>
        public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
        {
            // The NetworkManager keeps the server chosen at login through the later scenes (Permanent).
            { "Login", new[] { "{\"name\":\"NetworkManager\",\"components\":[\"NetworkManager\",\"Permanent\"]}", "InfozHelper", "WebView", "LoginUI",
                // The version label in a corner of the login screen.
                "{\"name\":\"UIVersion\",\"components\":[{\"type\":\"UIVersion\",\"label\":\"Label\"}],\"children\":[{\"name\":\"Label\",\"components\":[\"UILabel\"]}]}" } },
            // The panel manager (with its deck and card lists) is written in its JSON file; the evolve panel's plane views fire into the bullet pool.
            { "MainMenu", new[] { "InfozHelper", "WebView", "UserInfoUI", Pool("Bullets"), "MainMenu/MainMenuPanelManager.json",
                // The menu's background, which the world and dungeon panels tint.
                "{\"name\":\"MainBG\",\"components\":[\"UITexture\"]}" } },
            { "Game", new[] {
                "NetworkManager", "InfozHelper",
                Pool("Bullets"), Pool("Enemies"), Pool("Items"), Pool("Skills"), Pool("Shadows"), Pool("HUD"), Pool("Effects"),
                // The Player is what enemy bullets and items touch; the squad flies in front of it.
                "{\"name\":\"Player\",\"tag\":\"Player\",\"localPosition\":[0,0,-0.3],\"components\":[\"Player\",{\"type\":\"BoxCollider\",\"isTrigger\":true,\"size\":[0.1,0.1,0.1]}]}",
                Squad(),
                // The item timers are one row per item type; the star count's pop and the clear flight need a point to start from.
                "{\"name\":\"GameUI\",\"components\":[{\"type\":\"GameUI\",\"ItemTimes\":{\"Objs\":" + Blanks(13) + ",\"Foregrounds\":" + Blanks(13) + "},"
                    + "\"star\":{\"curve\":{\"keys\":[{\"time\":0,\"value\":1}]}},"
                    + "\"ClearOutLeftCurve\":" + OnePoint + ",\"ClearOutRightCurve\":" + OnePoint + ",\"ClearInCurve\":" + OnePoint + ",\"SkillBtn\":\"SkillBtn\",\"pauseBtn\":\"pauseBtn\",\"pause\":\"pause\",\"Continue\":\"Continue\"}],"
                    // The active skill button plays the lead plane's skill when tapped; the pause button, the pause panel's
                    // resume and main menu and the continue popup's buttons call GameUI.
                    + "\"children\":[{\"name\":\"SkillBtn\",\"components\":[\"ActiveSkillBtnUI\",{\"type\":\"UIButtonMessage\",\"target\":\"SkillBtn\",\"functionName\":\"OnClickedBtn\"}]},"
                    + Button("pauseBtn", "OnBtnPause") + ",{\"name\":\"pause\",\"children\":[" + Button("ResumeBtn", "OnBtnResume") + "," + Button("MainBtn", "OnBtnMain") + "]},"
                    + "{\"name\":\"Continue\",\"active\":false,\"children\":[" + Button("ContinueBtn", "OnClickedContinueBtn") + "," + Button("EndBtn", "OnClickedEndBtn") + "]}]}",
                "BackgroundManager", "ItemManager", "BossCutScene", "PatternManager" } },
        };

        /// <summary>A pool of the scene, found by its name.</summary>
        private static string Pool(string name)
        {
            return "{\"name\":\"" + name + "\",\"components\":[{\"type\":\"SpawnPool\",\"poolName\":\"" + name + "\"}]}";
        }

        /// <summary>The squad: a plane in each of the six slots, its launcher in front of it.</summary>
        private static string Squad()
        {
            string[] planes = new string[GlobalVariables.CardMaxInGame], names = new string[GlobalVariables.CardMaxInGame];
            for (int i = 0; i < GlobalVariables.CardMaxInGame; i++)
            {
                planes[i] = "{\"name\":\"Plane" + i + "\",\"localPosition\":[0,0,-0.3],\"components\":[{\"type\":\"PlayerPlane\",\"launcher\":\"Plane" + i + "/Launcher\"},\"PlayerPlaneNextWaveBasic\"],"
                    + "\"children\":[{\"name\":\"Launcher\",\"localPosition\":[0,0,-0.1],\"components\":[\"PlayerBulletLauncher\"]}]}";
                names[i] = "\"Plane" + i + "\"";
            }
            return "{\"name\":\"PlayerPlanes\",\"components\":[{\"type\":\"PlayerPlanes\",\"planes\":[" + string.Join(",", names) + "]}],"
                + "\"children\":[" + string.Join(",", planes) + "]}";
        }

        /// <summary>A button of GameUI that calls its function when tapped.</summary>
        private static string Button(string name, string function)
        {
            return "{\"name\":\"" + name + "\",\"components\":[{\"type\":\"UISprite\"},\"UIButton\",{\"type\":\"UIButtonMessage\",\"target\":\".\",\"functionName\":\"" + function + "\"}]}";
        }

        /// <summary>A curve of a single point: the flight starts and ends where the plane is.</summary>
        private const string OnePoint = "{\"points\":[{\"point\":[0,0,0]}]}";

        /// <summary>An array of n blank references (the scene's rows beyond the usual six).</summary>
        private static string Blanks(int n)
        {
            return "[null" + new StringBuilder().Insert(0, ",null", n - 1) + "]";
        }

        public static int Main(string[] args)
        {
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) s_Input.Add(line);
                s_Input.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            return RunInRealTime(Console.Out);
        }

        private static readonly BlockingCollection<string> s_Input = new BlockingCollection<string>();

        /// <summary>Runs the commands of input in order (for tests and scripts): the loop steps at full speed.</summary>
        public static int Run(TextReader input, TextWriter output)
        {
            Boot();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (!Execute(line, output)) break;
                FrameLoop.Step();
            }
            return 0;
        }

        /// <summary>Installs the scene loader and loads the Login scene.</summary>
        public static void Boot()
        {
            // The scenes name the game's classes, which live in Game.dll; nothing has loaded it yet.
            System.Reflection.Assembly.Load("Game");
            Application.sceneLoader = BuildScene;
            Application.LoadLevel("Login");
        }

        /// <summary>Runs the commands as they are typed, stepping one frame each frame's time meanwhile.</summary>
        private static int RunInRealTime(TextWriter output)
        {
            Boot();
            while (!FrameLoop.quitRequested)
            {
                string line;
                if (s_Input.TryTake(out line, (int)(FrameLoop.fixedStep * 1000)))
                {
                    if (!Execute(line, output)) break;
                }
                else if (s_Input.IsCompleted) break;
                FrameLoop.Step();
            }
            return 0;
        }

        /// <summary>Makes the root objects of the scene (what Application.LoadLevel asks the Player for).</summary>
        public static void BuildScene(string scene)
        {
            string[] roots;
            if (!Scenes.TryGetValue(scene, out roots))
            {
                Debug.LogError("Player: unknown scene " + scene);
                return;
            }
            // Every scene has its main camera.
            FrameLoop.AddSceneObject("{\"name\":\"Main Camera\",\"tag\":\"MainCamera\",\"components\":[{\"type\":\"Camera\"}]}");
            foreach (string root in roots)
            {
                // A root given as prefab JSON is made as written; a .json name is such a root in stubs/Player/Scenes/.
                if (root.StartsWith("{", StringComparison.Ordinal))
                {
                    FrameLoop.AddSceneObject(root);
                    continue;
                }
                if (root.EndsWith(".json", StringComparison.Ordinal))
                {
                    FrameLoop.AddSceneObject(File.ReadAllText(Path.Combine(Application.dataPath, "stubs", "Player", "Scenes", root)));
                    continue;
                }
                // An object that outlived the last scene (DontDestroyOnLoad) is not made twice.
                if (GameObject.Find(root) != null) continue;
                FrameLoop.AddSceneObject("{\"name\":\"" + root + "\",\"components\":[{\"type\":\"" + root + "\"}]}");
            }
        }

        /// <summary>Runs one command; false ends the run.</summary>
        public static bool Execute(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "send":
                    {
                        if (words.Length < 3) { output.WriteLine("usage: send <object path> <method> [arg]"); return true; }
                        GameObject go = GameObject.Find(words[1]);
                        if (go == null) { output.WriteLine("no object " + words[1]); return true; }
                        if (words.Length > 3) go.SendMessage(words[2], ParseArg(words[3]));
                        else go.SendMessage(words[2]);
                        return true;
                    }
                case "click":
                    {
                        if (words.Length < 2) { output.WriteLine("usage: click <object path>"); return true; }
                        GameObject go = GameObject.Find(words[1]);
                        if (go == null) { output.WriteLine("no object " + words[1]); return true; }
                        // As NGUI's UICamera delivers a touch: an object whose collider is off takes none (Find gives active objects only).
                        Collider c = go.collider;
                        if (c == null || c.enabled) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                        return true;
                    }
                case "drag":
                    {
                        // A finger's drag on a scroll view: the content moves by dx, dy, then the drag ends.
                        float dx, dy;
                        if (words.Length < 4 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                            || !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
                        {
                            output.WriteLine("usage: drag <scroll view path> <dx> <dy>");
                            return true;
                        }
                        GameObject go = GameObject.Find(words[1]);
                        UIScrollView scrollView = go != null ? go.GetComponent<UIScrollView>() : null;
                        if (scrollView == null) { output.WriteLine("no scroll view " + words[1]); return true; }
                        scrollView.MoveRelative(new Vector3(dx, dy, 0f));
                        if (scrollView.onDragFinished != null) scrollView.onDragFinished();
                        return true;
                    }
                case "tap":
                    {
                        // A touch on the screen: the button is down for one frame and up the next.
                        Input.SetKey(KeyCode.Mouse0, true);
                        FrameLoop.Step();
                        Input.SetKey(KeyCode.Mouse0, false);
                        return true;
                    }
                case "type":
                    {
                        // What NGUI's UIInput does with a person's typing: the text goes into its label.
                        if (words.Length < 3) { output.WriteLine("usage: type <label path> <text>"); return true; }
                        GameObject go = GameObject.Find(words[1]);
                        UILabel label = go != null ? go.GetComponent<UILabel>() : null;
                        if (label == null) { output.WriteLine("no label " + words[1]); return true; }
                        label.text = string.Join(" ", words, 2, words.Length - 2);
                        return true;
                    }
                case "wait":
                    {
                        float seconds;
                        if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        {
                            output.WriteLine("usage: wait <seconds>");
                            return true;
                        }
                        FrameLoop.Run(seconds);
                        return !FrameLoop.quitRequested;
                    }
                case "show":
                    output.Write(Screen());
                    output.Flush();
                    return true;
                case "quit":
                    return false;
                default:
                    output.WriteLine("unknown command " + words[0] + " (send, click, drag, tap, type, show, wait, quit)");
                    return true;
            }
        }

        private static object ParseArg(string arg)
        {
            int n;
            if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n;
            float f;
            if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
            return arg;
        }

        /// <summary>The screen: each active object with its labels, sprites and buttons, by path.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[scene " + Application.loadedLevelName + "]");
            foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
                if (go.transform.parent == null) Show(go.transform, go.name, sb);
            return sb.ToString();
        }

        private static void Show(Transform t, string path, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            // The components it carries (GetComponent would give a blank placeholder whatever it is asked for).
            List<string> parts = new List<string>();
            foreach (Component c in t.gameObject.GetComponents<Component>())
            {
                if (c is UILabel label && !string.IsNullOrEmpty(label.text)) parts.Add("label \"" + label.text + "\"");
                else if (c is UISprite sprite && !string.IsNullOrEmpty(sprite.spriteName)) parts.Add("sprite " + sprite.spriteName);
                else if (c is UIButton button) parts.Add(button.isEnabled ? "button" : "button (disabled)");
            }
            if (parts.Count > 0 || t.parent == null) sb.AppendLine(path + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
            for (int i = 0; i < t.childCount; i++)
            {
                Transform ch = t.GetChild(i);
                Show(ch, path + "/" + ch.name, sb);
            }
        }
    }
}
