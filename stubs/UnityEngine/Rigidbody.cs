// Stand-in for UnityEngine.Rigidbody (Unity engine): marks the body its child colliders belong to; nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
