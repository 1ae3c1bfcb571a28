// Stand-in for UnityEngine.ResourceRequest (Unity engine): Resources.LoadAsync's result.
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        private readonly Object m_Asset;
        internal ResourceRequest(Object asset) : base(null) { m_Asset = asset; }
        public Object asset { get { return isDone ? m_Asset : null; } }
    }
}
