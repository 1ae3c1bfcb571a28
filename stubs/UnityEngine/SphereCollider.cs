// Stand-in for UnityEngine.SphereCollider (Unity engine): a sphere of radius around center, scaled by the object's largest scale.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        private float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            min = c - new Vector3(r, r, r);
            max = c + new Vector3(r, r, r);
        }

        internal override float RayDistance(Vector3 origin, Vector3 dir, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 d = dir.normalized;
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            Vector3 m = origin - c;
            float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
            if (cc > 0f && b > 0f) return -1f;
            float disc = b * b - cc;
            if (disc < 0f) return -1f;
            // Rays starting inside hit at 0; Unity's raycasts miss colliders they start inside.
            float t = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
            normal = (origin + d * t - c).normalized;
            return t;
        }
    }
}
