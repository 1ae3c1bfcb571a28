// Stand-in for UnityEngine.Collider (Unity engine): a shape in world space, for trigger overlaps and raycasts.
namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        /// <summary>The world-space box around the shape.</summary>
        public Bounds bounds
        {
            get
            {
                GetWorldBox(out Vector3 min, out Vector3 max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        internal virtual void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        /// <summary>Distance along the ray to the shape, or -1.</summary>
        internal virtual float RayDistance(Vector3 origin, Vector3 dir, out Vector3 normal)
        {
            normal = Vector3.zero;
            return -1f;
        }

        internal static void BoxOf(Transform t, Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            Vector3 h = size * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
        }

        /// <summary>Ray against a box given in the transform's local space; -1 when it misses.</summary>
        internal static float RayBox(Transform t, Vector3 center, Vector3 size, Vector3 origin, Vector3 dir, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 o = t.InverseTransformPoint(origin) - center;
            Vector3 d = t.InverseTransformPoint(origin + dir) - t.InverseTransformPoint(origin);
            Vector3 h = size * 0.5f;
            float tmin = float.MinValue, tmax = float.MaxValue;
            int axis = -1;
            for (int a = 0; a < 3; a++)
            {
                float oa = o[a], da = d[a], ha = Mathf.Abs(h[a]);
                if (Mathf.Abs(da) < 1e-9f) { if (oa < -ha || oa > ha) return -1f; continue; }
                float t1 = (-ha - oa) / da, t2 = (ha - oa) / da;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = a; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return -1f;
            }
            if (tmax < 0f) return -1f;
            // A ray that starts inside the box gets distance 0 here, whereas Unity's Physics
            // raycasts do not detect a collider that contains the ray's origin.
            float tHit = tmin < 0f ? 0f : tmin;
            if (axis >= 0)
            {
                Vector3 n = Vector3.zero;
                n[axis] = d[axis] > 0f ? -1f : 1f;
                normal = t.TransformDirection(n).normalized;
            }
            // the ray parameter is the same in both spaces, since d maps dir
            return tHit * dir.magnitude;
        }
    }
}
