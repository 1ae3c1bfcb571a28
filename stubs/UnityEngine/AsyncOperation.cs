// Stand-in for UnityEngine.AsyncOperation (Unity engine): a load that the frame loop finishes on the next frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private bool m_Done;
        private Action m_OnDone;

        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }

        internal AsyncOperation() { }
        internal AsyncOperation(Action onDone)
        {
            m_OnDone = onDone;
            FrameLoop.s_Operations.Add(this);
        }

        internal void Tick()
        {
            if (m_Done) return;
            FrameLoop.s_Operations.Remove(this);
            m_Done = true;
            m_OnDone?.Invoke();
        }

    }
}
