// Stand-in for NGUI's EventDelegate: a callback, or a method of a MonoBehaviour named as a string.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private MonoBehaviour mTarget;
    private string mMethodName;
    private Callback mCallback;

    public bool oneShot = false;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>
    /// A named method is looked up on the target's class and its bases, whatever its visibility.
    /// A destroyed target is skipped.
    /// </summary>
    public bool Execute()
    {
        if (mMethodName != null)
        {
            if (mTarget == null) return false;
            if (mCallback == null)
            {
                for (Type t = mTarget.GetType(); t != null && mCallback == null; t = t.BaseType)
                {
                    MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (mi != null) mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mi);
                }
                if (mCallback == null)
                {
                    Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
                    return false;
                }
            }
        }
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    private bool Matches(EventDelegate del)
    {
        if (mMethodName != null || del.mMethodName != null)
            return mTarget == del.mTarget && mMethodName == del.mMethodName;
        return mCallback == del.mCallback;
    }

    /// <summary>
    /// Runs each delegate in turn; a oneShot one is removed after it ran.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
            if (del != null && del.oneShot && i < list.Count && list[i] == del) list.RemoveAt(i);
            else ++i;
        }
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        Add(list, new EventDelegate(callback), false);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        Add(list, ev, ev.oneShot);
    }

    /// <summary>
    /// A delegate already in the list is not added twice.
    /// </summary>
    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        foreach (EventDelegate del in list)
            if (del != null && del.Matches(ev)) return;
        ev.oneShot = oneShot;
        list.Add(ev);
    }
}
