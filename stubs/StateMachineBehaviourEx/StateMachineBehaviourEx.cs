// Stand-in for the state-machine package's StateMachineBehaviourEx: state handlers found by name (State_EnterState, State_Update, State_ExitState).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class StateMachineBehaviourEx : MonoBehaviour
{
    private Enum m_State;

    /// <summary>
    /// Setting a different state runs the old state's ExitState and then the new state's
    /// EnterState, each as a coroutine; every frame the current state's Update handler runs.
    /// </summary>
    public Enum currentState
    {
        get { return m_State; }
        set
        {
            if (Equals(m_State, value)) return;
            Enum old = m_State;
            m_State = value;
            StartCoroutine(ChangeState(old, value));
        }
    }

    private IEnumerator ChangeState(Enum oldState, Enum newState)
    {
        if (oldState != null)
        {
            IEnumerator exit = CallHandler(oldState + "_ExitState") as IEnumerator;
            if (exit != null) yield return StartCoroutine(exit);
        }
        if (newState != null)
        {
            IEnumerator enter = CallHandler(newState + "_EnterState") as IEnumerator;
            if (enter != null) yield return StartCoroutine(enter);
        }
    }

    private object CallHandler(string name)
    {
        for (Type t = GetType(); t != null && t != typeof(StateMachineBehaviourEx); t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) return m.Invoke(this, null);
        }
        return null;
    }

    protected virtual void Update()
    {
        if (m_State != null) CallHandler(m_State + "_Update");
    }
}
