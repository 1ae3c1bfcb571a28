// Stand-in for UnityEngine.AssetBundleRequest (Unity engine): AssetBundle.LoadAsync's result.
namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object m_Asset;
        internal AssetBundleRequest(Object asset) : base(null) { m_Asset = asset; }
        public Object asset { get { return isDone ? m_Asset : null; } }
    }
}
