// Stand-in for Unity's serialized prefabs (Unity 4): a Resources/<path>.prefab JSON file gives an object tree (with local positions and layers), its script components and their field values; with "blanks": true, the scripts' object fields it leaves unset are blank placeholders, as the art would fill them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    internal static class PrefabFile
    {
        internal static GameObject Read(string name, string file)
        {
            JsonObject json = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            List<(Component c, JsonObject fields)> pending = new List<(Component, JsonObject)>();
            GameObject root = Build(name, json, null, pending);
            foreach (var p in pending)
                foreach (var kv in p.fields)
                {
                    // Sets any instance field, private ones included; Unity's serializer fills
                    // only public fields and those marked SerializeField.
                    FieldInfo f = p.c.GetType().GetField(kv.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f == null) { Debug.LogError("Prefab " + name + ": " + p.c.GetType().Name + " has no field " + kv.Key); continue; }
                    f.SetValue(p.c, Value(kv.Value, f.FieldType, root));
                }
            if (json["blanks"] != null && (bool)json["blanks"])
                foreach (var p in pending) Blanks(p.c, p.fields, 2);
            return root;
        }

        static void Blanks(Component c, JsonObject set, int depth)
        {
            for (Type bt = c.GetType(); bt != typeof(MonoBehaviour) && bt != null; bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type t = f.FieldType;
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(c) != null || (set != null && set.ContainsKey(f.Name))) continue;
                    if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t == typeof(string)) f.SetValue(c, "");
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                    else if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract))
                    {
                        GameObject g = new GameObject(f.Name) { placeholder = true };
                        g.transform.SetParent(c.transform, false);
                        if (t == typeof(GameObject)) { f.SetValue(c, g); continue; }
                        Component k = g.GetComponent(t) ?? g.AddRaw(t);
                        f.SetValue(c, k);
                        if (depth > 0 && k is MonoBehaviour) Blanks(k, null, depth - 1);
                    }
                }
        }

        static GameObject Build(string name, JsonObject json, Transform parent, List<(Component, JsonObject)> pending)
        {
            GameObject g = new GameObject(name) { placeholder = true, prefab = parent == null };
            if (parent != null) g.transform.SetParent(parent, false);
            if (json["active"] != null) g.active = (bool)json["active"];
            if (json["layer"] != null) g.layer = (int)json["layer"];
            if (json["position"] is JsonArray p) g.transform.localPosition = new Vector3((float)p[0], (float)p[1], (float)p[2]);
            if (json["components"] is JsonObject comps)
                foreach (var kv in comps)
                {
                    Type t = EngineLoop.FindType(kv.Key);
                    if (t == null) { Debug.LogError("Prefab " + name + ": no component named " + kv.Key); continue; }
                    Component c = g.GetComponent(t) ?? g.AddRaw(t);
                    if (kv.Value is JsonObject fields) pending.Add((c, fields));
                }
            if (json["children"] is JsonObject kids)
                foreach (var kv in kids) Build(kv.Key, kv.Value.AsObject(), g.transform, pending);
            return g;
        }

        static object Value(JsonNode node, Type t, GameObject root)
        {
            if (node == null) return null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                string path = node.ToString();
                Transform found = path == "" || path == "." ? root.transform : root.transform.Find(path);
                if (found == null) { Debug.LogError("Prefab " + root.name + ": no object at " + path); return null; }
                return t == typeof(GameObject) ? found.gameObject : (object)found.gameObject.GetComponent(t);
            }
            if (t == typeof(string)) return node.ToString();
            if (t.IsEnum) return Enum.Parse(t, node.ToString());
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(node.ToString(), t, CultureInfo.InvariantCulture);
            if (t.IsArray)
            {
                JsonArray a = node.AsArray();
                Array arr = Array.CreateInstance(t.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++) arr.SetValue(Value(a[i], t.GetElementType(), root), i);
                return arr;
            }
            if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonNode e in node.AsArray()) list.Add(Value(e, t.GetGenericArguments()[0], root));
                return list;
            }
            object o = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            if (node is JsonArray)
            {
                FieldInfo only = t.GetFields(BindingFlags.Instance | BindingFlags.Public)[0];
                only.SetValue(o, Value(node, only.FieldType, root));
                return o;
            }
            foreach (var kv in node.AsObject())
            {
                FieldInfo f = t.GetField(kv.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) f.SetValue(o, Value(kv.Value, f.FieldType, root));
            }
            return o;
        }
    }
}
