using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Builds a page script the way a scene would hold it: each object field a blank placeholder named after the field, each
// array of objects a row of four, filled a few levels down, with Awake run after the fields are set (setFirst sets fields a scene
// holds beyond blanks before that); Click is NGUI's click on an object.
public static class Placeholders
{
    public static T Scene<T>(string name) where T : MonoBehaviour
    {
        return Scene<T>(name, null);
    }

    public static T Scene<T>(string name, Action<T> setFirst) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        if (setFirst != null) setFirst(script);
        List<GameObject> made = new List<GameObject>();
        Fill(script, made, 4);
        for (int i = made.Count - 1; i >= 0; i--) made[i].SetActive(true);
        go.SetActive(true);
        return script;
    }

    static void Fill(MonoBehaviour script, List<GameObject> made, int depth)
    {
        for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                Type ft = f.FieldType;
                if (ft.IsArray)
                {
                    Array a = (Array)f.GetValue(script);
                    if (a != null && a.Length > 0) continue;
                    a = Array.CreateInstance(ft.GetElementType(), IsObject(ft.GetElementType()) ? Row : 0);
                    for (int i = 0; i < a.Length; i++) a.SetValue(Make(ft.GetElementType(), f.Name + i, made, depth), i);
                    f.SetValue(script, a);
                    continue;
                }
                if (!IsObject(ft) || (UnityEngine.Object)f.GetValue(script) != null) continue;
                f.SetValue(script, Make(ft, f.Name, made, depth));
            }
    }

    const int Row = 4;

    static bool IsObject(Type t)
    {
        return (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && !t.IsAbstract;
    }

    static object Make(Type t, string name, List<GameObject> made, int depth)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        made.Add(g);
        if (t == typeof(GameObject)) return g;
        Component c = t == typeof(Transform) ? g.transform : g.AddComponent(t);
        if (c is MonoBehaviour && depth > 0) Fill((MonoBehaviour)c, made, depth - 1);
        return c;
    }

    public static void Click(GameObject go)
    {
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
