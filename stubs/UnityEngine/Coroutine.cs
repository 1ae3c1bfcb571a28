// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, a stack of nested enumerators that the frame loop resumes.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, FixedUpdate, Routine, Done }

        internal readonly MonoBehaviour m_Owner;
        internal readonly string m_MethodName;
        internal readonly IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Finished;
        internal Wait m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal Coroutine m_WaitRoutine;
        internal object m_WaitObject;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop() { m_Finished = true; m_Stack.Clear(); }

        /// <summary>Runs the enumerators until one yields something to wait on, or all end.</summary>
        internal void Advance()
        {
            while (!m_Finished)
            {
                if (m_Stack.Count == 0) { m_Finished = true; return; }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (System.Exception e) { FrameLoop.Report(e); Stop(); return; }
                if (m_Finished) return;
                if (!moved) { m_Stack.Pop(); continue; }
                object y = top.Current;
                m_WaitFrame = Time.frameCount;
                m_WaitObject = null;
                if (y == null) { m_Wait = Wait.NextFrame; return; }
                if (y is WaitForSeconds w) { m_Wait = Wait.Seconds; m_WaitUntil = Time.time + w.m_Seconds; return; }
                if (y is WaitForEndOfFrame) { m_Wait = Wait.EndOfFrame; return; }
                if (y is WaitForFixedUpdate) { m_Wait = Wait.FixedUpdate; return; }
                if (y is Coroutine c) { if (c.m_Finished) continue; m_Wait = Wait.Routine; m_WaitRoutine = c; return; }
                if (y is IEnumerator e2) { m_Stack.Push(e2); continue; }
                if (y is WWW || y is AsyncOperation) { m_Wait = Wait.Done; m_WaitObject = y; return; }
                m_Wait = Wait.NextFrame;
                return;
            }
        }

        /// <summary>True when what it waits on has come, in the given phase of the frame.</summary>
        internal bool Ready(Wait phase)
        {
            switch (m_Wait)
            {
                case Wait.NextFrame: return phase == Wait.NextFrame && Time.frameCount > m_WaitFrame;
                case Wait.Seconds: return phase == Wait.NextFrame && Time.frameCount > m_WaitFrame && Time.time >= m_WaitUntil - 1e-5f;
                case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
                case Wait.FixedUpdate: return phase == Wait.FixedUpdate && Time.frameCount > m_WaitFrame;
                case Wait.Routine: return phase == Wait.NextFrame && m_WaitRoutine.m_Finished;
                case Wait.Done:
                    if (phase != Wait.NextFrame) return false;
                    if (m_WaitObject is WWW www) return www.isDone;
                    return ((AsyncOperation)m_WaitObject).isDone;
            }
            return false;
        }
    }
}
