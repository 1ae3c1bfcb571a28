// Stand-in for UnityEngine.Physics (Unity engine): raycasts against colliders' shapes, and trigger enter/exit between overlapping boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        /// <summary>The pairs that overlapped last frame, by their instance ids (a destroyed object equals null, so not by the objects).</summary>
        private static readonly Dictionary<(int, int), (Collider, Collider)> s_Touching = new Dictionary<(int, int), (Collider, Collider)>();

        internal static void Reset() { s_Touching.Clear(); }

        private static List<Collider> LiveColliders()
        {
            List<Collider> l = new List<Collider>();
            foreach (Object o in FrameLoop.FindObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (c.m_Enabled) l.Add(c);
            }
            return l;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out _, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(origin, direction, out _, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }

        /// <summary>The nearest enabled collider on an active object of the mask's layers that the ray meets within distance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            if (direction == Vector3.zero) return false;
            Vector3 dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d = c.RayDistance(origin, dir, out Vector3 n);
                if (d < 0f || d > distance || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { m_Collider = c, distance = d, point = origin + dir * d, normal = n };
            }
            return hitInfo.m_Collider != null;
        }

        /// <summary>Once a frame: OnTriggerEnter/OnTriggerExit between overlapping colliders of which one at least is a trigger.</summary>
        internal static void StepTriggers()
        {
            List<Collider> cs = LiveColliders();
            int n = cs.Count;
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            // Overlap is tested on each collider's world axis-aligned box, not its real shape as
            // in Unity, so a rotated or round collider can enter early.
            for (int i = 0; i < n; i++) cs[i].GetWorldBox(out min[i], out max[i]);
            Dictionary<(int, int), (Collider, Collider)> now = new Dictionary<(int, int), (Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    // No Rigidbody is needed for a pair here, unlike Unity, where trigger messages
                    // come only when one of the two colliders has a Rigidbody.
                    if (!cs[i].isTrigger && !cs[j].isTrigger) continue;
                    if (cs[i].gameObject == cs[j].gameObject) continue;
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y
                        || min[i].z > max[j].z || min[j].z > max[i].z) continue;
                    (Collider, Collider) pair = cs[i].GetInstanceID() < cs[j].GetInstanceID() ? (cs[i], cs[j]) : (cs[j], cs[i]);
                    (int, int) key = (pair.Item1.GetInstanceID(), pair.Item2.GetInstanceID());
                    now[key] = pair;
                    if (!s_Touching.ContainsKey(key)) entered.Add(pair);
                }
            List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
            foreach (KeyValuePair<(int, int), (Collider, Collider)> k in s_Touching)
            {
                // as in Unity 4, a collider disabled, deactivated or destroyed sends no exit
                if (!now.ContainsKey(k.Key) && Live(k.Value.Item1) && Live(k.Value.Item2)) exited.Add(k.Value);
            }
            s_Touching.Clear();
            foreach (KeyValuePair<(int, int), (Collider, Collider)> k in now) s_Touching.Add(k.Key, k.Value);
            foreach ((Collider a, Collider b) in exited) { Tell(a, b, "OnTriggerExit"); Tell(b, a, "OnTriggerExit"); }
            foreach ((Collider a, Collider b) in entered) { Tell(a, b, "OnTriggerEnter"); Tell(b, a, "OnTriggerEnter"); }
        }

        private static bool Live(Collider c) { return c != null && c.m_Enabled && c.gameObject.activeInHierarchy; }

        /// <summary>The message goes to the collider's object, and to its rigidbody's object when that is another.</summary>
        private static void Tell(Collider self, Collider other, string message)
        {
            if (!Live(self) || !Live(other)) return;
            GameObject go = self.gameObject;
            Messages.Send(go, message, other, true);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) Messages.Send(rb.gameObject, message, other, true);
        }
    }
}
