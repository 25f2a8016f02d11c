// Stand-in for NGUI 3.0's EventDelegate: a callback (a delegate or a target's method by name) kept in lists and run by Execute.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback mCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        target = call.Target as MonoBehaviour;
        methodName = call.Method.Name;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public bool Execute()
    {
        if (mCallback == null && target != null && !string.IsNullOrEmpty(methodName))
        {
            MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (m != null) mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), target, m);
        }
        if (mCallback == null || ((object)target != null && target == null)) return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++) if (list[i] != null) list[i].Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.mCallback == callback) return d;
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}
