using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Builds a page script the way a scene would hold it: each object field a blank placeholder named after the field, filled
// a few levels down, with Awake run after the fields are set; Click is NGUI's click on an object.
public static class Placeholders
{
    public static T Scene<T>(string name) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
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
                if (ft.IsArray && f.GetValue(script) == null) f.SetValue(script, Array.CreateInstance(ft.GetElementType(), 0));
                if ((ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract || (UnityEngine.Object)f.GetValue(script) != null) continue;
                GameObject g = new GameObject(f.Name);
                g.SetActive(false);
                made.Add(g);
                if (ft == typeof(GameObject)) { f.SetValue(script, g); continue; }
                Component c = ft == typeof(Transform) ? g.transform : g.AddComponent(ft);
                f.SetValue(script, c);
                if (c is MonoBehaviour && depth > 0) Fill((MonoBehaviour)c, made, depth - 1);
            }
    }

    public static void Click(GameObject go)
    {
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
