// Stand-in for NGUI's EventDelegate: a callback (or a target's method by name) kept in lists that NGUI components run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;

    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

    /// <summary>Runs the callback; a named method is looked up on the target and called without arguments.</summary>
    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) { m.Invoke(mTarget, null); return true; }
        }
        return false;
    }

    /// <summary>Runs every delegate of the list in order; one-shot ones are removed after running.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    /// <summary>Adds the callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null || callback == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.mCallback == callback) return del;
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].mCallback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
