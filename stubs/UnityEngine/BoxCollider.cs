// Stand-in for UnityEngine.BoxCollider (Unity engine): a box of size around center, in the object's space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetWorldBox(out Vector3 min, out Vector3 max) { BoxOf(transform, center, size, out min, out max); }
        internal override float RayDistance(Vector3 origin, Vector3 dir, out Vector3 normal) { return RayBox(transform, center, size, origin, dir, out normal); }
    }
}
