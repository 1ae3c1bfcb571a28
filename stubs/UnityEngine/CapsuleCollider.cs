// Stand-in for UnityEngine.CapsuleCollider (Unity engine): taken as the box around the capsule.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>0, 1, 2: the x, y or z axis.</summary>
        public int direction { get; set; } = 1;

        private Vector3 Size
        {
            get
            {
                Vector3 s = new Vector3(radius * 2f, radius * 2f, radius * 2f);
                s[direction] = Mathf.Max(height, radius * 2f);
                return s;
            }
        }

        internal override void GetWorldBox(out Vector3 min, out Vector3 max) { BoxOf(transform, center, Size, out min, out max); }
        internal override float RayDistance(Vector3 origin, Vector3 dir, out Vector3 normal) { return RayBox(transform, center, Size, origin, dir, out normal); }
    }
}
