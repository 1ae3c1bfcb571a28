// Stand-in for UnityEngine.YieldInstruction (Unity engine): the base of what a coroutine may wait on.
namespace UnityEngine
{
    public class YieldInstruction { }
}
