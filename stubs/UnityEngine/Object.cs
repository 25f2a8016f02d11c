// Stand-in for UnityEngine.Object (Unity 4): names, Instantiate, Destroy and the "destroyed object == null" rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string nm = "";

        public string name
        {
            get { Component c = this as Component; return (object)c != null && (object)c.go != null ? c.go.nm : nm; }
            set { Component c = this as Component; if ((object)c != null && (object)c.go != null) c.go.nm = value; else nm = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) EngineLoop.doomed.Add((obj, Time.time + t)); }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target is Component ? ((Component)target).go : null);
            if (g != null) g.transform.root.gameObject.keep = true;
        }

        static Object Clone(Object o, bool place, Vector3 pos, Quaternion rot)
        {
            if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = o as GameObject ?? (o is Component ? ((Component)o).go : null);
            // A non-scene object is copied member by member, so reference fields such as a
            // Material's property table are shared with the original, while Unity's copy is
            // independent.
            if (src == null) { Object copy = (Object)o.MemberwiseClone(); copy.nm = o.nm + "(Clone)"; return copy; }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, null, map);
            root.nm = src.nm + "(Clone)";
            root.transform.localPosition = place ? pos : src.transform.position;
            root.transform.localRotation = place ? rot : src.transform.rotation;
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component && !(kv.Key is Transform))
                {
                    CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
                    if (kv.Key is Behaviour) ((Behaviour)kv.Value).en = ((Behaviour)kv.Key).en;
                }
            EngineLoop.SyncTree(root);
            return (Object)map[o];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(s.nm);
            g.active = s.active; g.tag = s.tag; g.layer = s.layer; g.placeholder = s.placeholder;
            map[s] = g; map[s.transform] = g.transform;
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (Component c in s.comps.ToArray()) if (!(c is Transform)) map[c] = g.AddRaw(c.GetType());
            foreach (Transform k in s.transform.kids.ToArray()) CloneTree(k.go, g.transform, map);
            return g;
        }

        /// <summary>
        /// Copies every field except delegates, private and non-serialized ones included; Unity's
        /// Instantiate copies only serialized fields, so the others keep their initial values in
        /// Unity's clone.
        /// </summary>
        static void CopyFields(object s, object d, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(d, CopyValue(f.GetValue(s), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object m;
            if (map.TryGetValue(v, out m)) return m;
            Type t = v.GetType();
            if (v is Object || t.IsValueType || v is string || v is Delegate || v is Type) return v;
            if (v is Array a && a.Rank == 1)
            {
                Array na = (Array)a.Clone(); map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.GetConstructor(Type.EmptyTypes) != null && (v is IList || v is IDictionary))
            {
                object n = Activator.CreateInstance(t); map[v] = n;
                if (v is IList) foreach (object e in (IList)v) ((IList)n).Add(CopyValue(e, map));
                else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)n)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return n;
            }
            bool system = t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System");
            if (t.Assembly == typeof(Object).Assembly || (t.IsDefined(typeof(SerializableAttribute), false) && !system))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t); map[v] = n;
                CopyFields(v, n, t, map);
                return n;
            }
            return v;
        }
    }
}
