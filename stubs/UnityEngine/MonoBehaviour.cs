// Stand-in for UnityEngine.MonoBehaviour (Unity engine): a script whose messages, coroutines and invokes the frame loop runs.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableSent;

        public Coroutine StartCoroutine(IEnumerator routine) { return FrameLoop.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = Messages.CallOn(this, methodName, value, value != null, false);
            if (r is IEnumerator e) return FrameLoop.StartRoutine(this, e, methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        public void StopCoroutine(string methodName) { FrameLoop.StopRoutines(this, methodName, null); }
        public void StopCoroutine(IEnumerator routine) { FrameLoop.StopRoutines(this, null, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopAllCoroutines() { FrameLoop.StopRoutines(this, null, null); }

        public void Invoke(string methodName, float time) { FrameLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { FrameLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { FrameLoop.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { FrameLoop.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return FrameLoop.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return FrameLoop.IsInvoking(this, methodName); }
    }
}
