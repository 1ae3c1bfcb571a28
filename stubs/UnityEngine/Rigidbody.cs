// Stand-in for UnityEngine.Rigidbody (Unity engine): keeps its settings; nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
    }
}
