// Stand-in for UnityEngine.GameObject (Unity engine): a named, tagged object holding components, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_KeepOnLoad;
        /// <summary>Built from JSON or as a blank placeholder, for a scene object or prefab that is not written: asked
        /// for an engine or UI component (a stand-in type) it lacks, it adds one, as the real object would have carried it.
        /// Game scripts and physics components are never added this way, so that type checks keep their answer.</summary>
        internal bool m_Unwritten;
        private Transform m_Transform;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, FrameLoop.s_CreatingAsset > 0) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            m_IsAsset = asAsset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asAsset) FrameLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        public int layer { get; set; }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }
        /// <summary>Unity 3's name: reads as activeInHierarchy, sets as SetActive.</summary>
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            FrameLoop.OnHierarchyActiveChanged(this, before);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        // ---- components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(JsonFiller.FindType(className, typeof(Component))); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            int before = m_Components.Count;
            Component c = AddComponentSilently(type);
            if (!m_IsAsset && activeInHierarchy)
                foreach (Component added in m_Components.GetRange(before, m_Components.Count - before)) FrameLoop.Activate(added);
            return c;
        }

        /// <summary>Adds the component (after those its [RequireComponent] names) with no Awake: for prefabs and clones.</summary>
        internal Component AddComponentSilently(Type type)
        {
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent r = (RequireComponent)a;
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponentSilently(t);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            JsonFiller.Complete(c, 0);
            if (c is MonoBehaviour mb && !m_IsAsset) FrameLoop.RegisterBehaviour(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return m_Unwritten ? (T)(object)Supply(typeof(T)) : default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return m_Unwritten ? Supply(type) : null;
        }
        private Component Supply(Type type)
        {
            if (m_Destroyed || type.IsAbstract || type.Assembly != typeof(GameObject).Assembly || !typeof(Component).IsAssignableFrom(type)
                || typeof(Collider).IsAssignableFrom(type) || type == typeof(Rigidbody)) return null;
            return AddComponent(type);
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components) if (c.GetType().Name == type && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> l = new List<T>();
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) l.Add(t);
            return l.ToArray();
        }
        public Component[] GetComponents(Type type)
        {
            List<Component> l = new List<Component>();
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public Component GetComponentInChildren(Type type)
        {
            Component[] all = GetComponentsInChildren(type, false);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>();
            CollectInChildren(this, includeInactive, c => { if (c is T t) l.Add(t); });
            return l.ToArray();
        }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            CollectInChildren(this, includeInactive, c => { if (type.IsInstanceOfType(c)) l.Add(c); });
            return l.ToArray();
        }
        private static void CollectInChildren(GameObject go, bool includeInactive, Action<Component> add)
        {
            if (go.m_Destroyed) return;
            if (!includeInactive && !(go.m_IsAsset ? go.m_ActiveSelf : go.activeInHierarchy)) return;
            foreach (Component c in go.m_Components) if (!c.m_Destroyed) add(c);
            foreach (Transform ch in go.m_Transform.m_Children) CollectInChildren(ch.m_GameObject, includeInactive, add);
        }
        public T GetComponentInParent<T>()
        {
            // This walk returns a match from any object up the parent chain, active or not.
            // Unity's GetComponentInParent without includeInactive returns components only from
            // active objects, so results can differ when a parent is inactive.
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                foreach (Component c in t.m_GameObject.m_Components) if (c is T found && !c.m_Destroyed) return found;
            return default(T);
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        // ---- messages
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>Calls the method on every script of the object, disabled ones too; an inactive object gets no message.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!m_IsAsset && !activeInHierarchy) return;
            if (!Messages.Send(this, methodName, value, value != null) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (t.m_GameObject.activeInHierarchy) any |= Messages.Send(t.m_GameObject, methodName, value, value != null);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Broadcast(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        private static bool Broadcast(GameObject go, string methodName, object value)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return false;
            bool any = Messages.Send(go, methodName, value, value != null);
            foreach (Transform ch in go.m_Transform.m_Children.ToArray()) any |= Broadcast(ch.m_GameObject, methodName, value);
            return any;
        }

        // ---- finding
        /// <summary>Finds an active object by name, or by a path such as "UI Root/Camera/Panel".</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in FrameLoop.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == first && (!name.StartsWith("/") || go.m_Transform.m_Parent == null)) return go;
                }
                else if (go.name == first && (go.m_Transform.m_Parent == null || !name.StartsWith("/")))
                {
                    Transform t = go.m_Transform.Find(path.Substring(slash + 1), false);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> l = new List<GameObject>();
            // A tag that is not defined simply matches no object here, so the result is an empty
            // array. Unity throws for a tag that is not defined in its tag settings.
            foreach (GameObject go in FrameLoop.AllGameObjects()) if (go.m_Tag == tag && go.activeInHierarchy) l.Add(go);
            return l.ToArray();
        }
    }
}
