// Stand-in for Unity's player loop (Unity engine): the one static world of objects, and the frame that runs their scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class FrameLoop
    {
        /// <summary>Seconds of game time one Step takes (before Time.timeScale).</summary>
        public static float fixedStep = 1f / 30f;
        /// <summary>Exceptions thrown by scripts during the loop (each also goes to Debug.LogError).</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;

        internal static int s_CreatingAsset;
        private static int s_Deferring;
        private static readonly List<GameObject> s_Deferred = new List<GameObject>();
        private static readonly HashSet<string> s_Logged = new HashSet<string>();
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        private static bool s_InStep, s_Loading;
        private static string s_PendingLevel;
        internal static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();

        private class InvokeEntry
        {
            public MonoBehaviour owner; public string method; public float at; public float repeat;
        }

        // ---- running
        /// <summary>Runs one frame: Start, FixedUpdate and triggers, Update, invokes and coroutines, LateUpdate, end of frame, destroys.</summary>
        public static void Step()
        {
            s_InStep = true;
            try
            {
                WWW.WaitForPending(fixedStep);
                // Each frame advances game time by exactly fixedStep and calls FixedUpdate exactly
                // once, whereas Unity runs FixedUpdate zero or more times per frame to keep pace
                // with Time.fixedDeltaTime.
                Time.s_Frame++;
                Time.s_Time += fixedStep * Time.timeScale;
                Time.s_Unscaled += fixedStep;

                RunStarts();
                ForEachLive("FixedUpdate");
                Physics.StepTriggers();
                ResumeRoutines(Coroutine.Wait.FixedUpdate);
                RunStarts();
                ForEachLive("Update");
                RunInvokes();
                foreach (AsyncOperation op in s_Operations.ToArray()) op.Tick();
                ResumeRoutines(Coroutine.Wait.NextFrame);
                ForEachLive("LateUpdate");
                ResumeRoutines(Coroutine.Wait.EndOfFrame);
                RunDestroys();
                if (s_PendingLevel != null) { string l = s_PendingLevel; s_PendingLevel = null; LoadLevelNow(l); }
            }
            finally { s_InStep = false; }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / fixedStep - 1e-4);
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        /// <summary>Steps until done() answers true (checked before each frame); false if maxSeconds of loop time pass first.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            float end = Time.s_Unscaled + maxSeconds;
            while (true)
            {
                if (done()) return true;
                if (Time.s_Unscaled >= end - 1e-5f || quitRequested) return false;
                Step();
            }
        }

        /// <summary>Destroys every object, clears PlayerPrefs in memory and resets Time and the loaded level.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Routines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_Operations.Clear();
            s_PendingLevel = null;
            s_Deferred.Clear();
            s_Deferring = 0;
            errors.Clear();
            s_Logged.Clear();
            quitRequested = false;
            Time.Reset();
            PlayerPrefs.ResetInMemory();
            Resources.ClearCache();
            Physics.Reset();
            Application.s_LoadedLevel = "";
        }

        internal static void Report(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            // Unlike Unity's console, which logs every throw, repeats here still go into errors,
            // up to 1000, but reach Debug.LogError only once.
            if (errors.Count < 1000) errors.Add(e);
            // a script that throws every frame is logged once
            if (s_Logged.Add(e.GetType().Name + e.Message + e.StackTrace)) Debug.LogError(e.ToString());
        }

        // ---- registry
        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }
        internal static IEnumerable<GameObject> AllGameObjects() { return s_Objects.ToArray(); }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> l = new List<Object>();
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                foreach (GameObject go in s_Objects) if (go.activeInHierarchy) l.Add(go);
                if (type == typeof(GameObject)) return l;
            }
            foreach (GameObject go in s_Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
            }
            return l;
        }

        // ---- lifecycle
        /// <summary>Awake then OnEnable for a component that has just come into an active hierarchy.</summary>
        internal static void Activate(Component c)
        {
            if (c is MonoBehaviour mb && !mb.m_Destroyed)
            {
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Messages.CallLifecycle(mb, "Awake");
                }
                SendEnable(mb);
            }
        }

        /// <summary>OnEnable once per enabling: when the script is enabled on an active object and has not had it yet.</summary>
        private static void SendEnable(MonoBehaviour mb)
        {
            if (mb.m_EnableSent || !mb.m_Enabled || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            mb.m_EnableSent = true;
            Messages.CallLifecycle(mb, "OnEnable");
        }

        private static void SendDisable(MonoBehaviour mb)
        {
            if (!mb.m_EnableSent) return;
            mb.m_EnableSent = false;
            Messages.CallLifecycle(mb, "OnDisable");
        }

        internal static void CallAwake(ScriptableObject so)
        {
            Messages.CallLifecycle(so, "Awake");
            Messages.CallLifecycle(so, "OnEnable");
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
            {
                if (mb.m_Enabled) SendEnable(mb);
                else SendDisable(mb);
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable over the tree under go when its activeInHierarchy changed from before.</summary>
        internal static void OnHierarchyActiveChanged(GameObject go, bool before)
        {
            if (go.m_IsAsset || go.m_Destroyed) return;
            bool now = go.activeInHierarchy;
            if (now == before) return;
            if (now) ActivateTree(go);
            else DeactivateTree(go);
        }

        internal static void ActivateTree(GameObject go)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) Activate(c);
            foreach (Transform ch in go.transform.m_Children.ToArray()) ActivateTree(ch.m_GameObject);
        }

        private static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                {
                    StopRoutines(mb, null, null);
                    SendDisable(mb);
                }
            }
            foreach (Transform ch in go.transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf) DeactivateTree(ch.m_GameObject);
        }

        private static bool IsLive(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.m_GameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || !IsLive(mb)) continue;
                mb.m_Started = true;
                Messages.CallLifecycle(mb, "Start");
            }
        }

        private static void ForEachLive(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && IsLive(mb) && Messages.Has(mb.GetType(), message)) Messages.CallLifecycle(mb, message);
        }

        // ---- coroutines
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            c.Advance();
            if (!c.m_Finished) s_Routines.Add(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, string methodName, IEnumerator routine)
        {
            foreach (Coroutine c in s_Routines)
            {
                if (c.m_Owner != owner) continue;
                if (methodName != null && c.m_MethodName != methodName) continue;
                if (routine != null && c.m_Root != routine) continue;
                c.Stop();
            }
        }

        private static void ResumeRoutines(Coroutine.Wait phase)
        {
            foreach (Coroutine c in s_Routines.ToArray())
            {
                if (c.m_Finished) continue;
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) { c.Stop(); continue; }
                if (c.Ready(phase)) c.Advance();
            }
            s_Routines.RemoveAll(c => c.m_Finished);
        }

        // ---- invokes
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        private static void RunInvokes()
        {
            foreach (InvokeEntry i in s_Invokes.ToArray())
            {
                if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (Time.time < i.at - 1e-5f || !s_Invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.at += i.repeat; else s_Invokes.Remove(i);
                Messages.CallOn(i.owner, i.method, null, false, true);
            }
        }

        // ---- destruction
        internal static void DestroyLater(Object obj, float t)
        {
            if ((object)obj == null) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = s_PendingDestroy.FindAll(p => Time.time >= p.Value - 1e-5f);
            s_PendingDestroy.RemoveAll(p => Time.time >= p.Value - 1e-5f);
            foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go) DestroyGameObject(go, true);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        private static void DestroyGameObject(GameObject go, bool detach)
        {
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (Transform ch in go.transform.m_Children.ToArray()) DestroyGameObject(ch.m_GameObject, false);
            if (detach && go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
            s_Objects.Remove(go);
            go.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                SendDisable(mb);
                if (mb.m_Awoken) Messages.CallLifecycle(mb, "OnDestroy");
                StopRoutines(mb, null, null);
                CancelInvokes(mb, null);
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        // ---- scenes
        internal static void LoadLevel(string name)
        {
            // a load asked for by a script, or while one is going on, happens at the end of the frame
            if (s_InStep || s_Loading) s_PendingLevel = name;
            else LoadLevelNow(name);
        }

        private static void LoadLevelNow(string name)
        {
            s_Loading = true;
            try { LoadLevelInner(name); }
            finally { s_Loading = false; }
        }

        private static void LoadLevelInner(string name)
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_KeepOnLoad) DestroyNow(go);
            Application.s_LoadedLevel = name;
            Time.s_LevelLoadTime = Time.s_Time;
            if (Application.sceneLoader == null) return;
            // as in Unity, the scene's objects all exist before the first of them wakes
            s_Deferring++;
            try { Application.sceneLoader(name); }
            catch (Exception e) { Report(e); }
            finally { s_Deferring--; }
            List<GameObject> roots = new List<GameObject>(s_Deferred);
            s_Deferred.Clear();
            foreach (GameObject go in roots) ActivateTree(go);
        }

        // ---- building objects from JSON (for the Player's scenes)
        /// <summary>Makes a scene object from prefab JSON ({"name","components","children"}): blank references filled, then Awake.</summary>
        public static GameObject AddSceneObject(string json)
        {
            GameObject asset = JsonAssets.ParsePrefab(json);
            return (GameObject)ObjectCloner.Clone(asset, null, null, true);
        }

        /// <summary>Awake for a new tree now, or once the scene being loaded is all built.</summary>
        internal static void WakeOrDefer(GameObject root)
        {
            if (s_Deferring > 0) s_Deferred.Add(root);
            else ActivateTree(root);
        }

        /// <summary>Fills the still-null serialized references of go's components (and its children's) with blank placeholders.</summary>
        public static void FillBlankReferences(GameObject go) { Placeholders.FillTree(go); }
    }
}
