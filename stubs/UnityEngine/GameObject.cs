// Stand-in for UnityEngine.GameObject (Unity 4): components, active state, tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool active = true, keep, prefab, placeholder;
        readonly Transform tr;
        static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            nm = name;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            EngineLoop.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored here; Unity rejects a tag not defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.par == null ? !prefab : tr.par.go.activeInHierarchy); } }
        internal bool activeChain { get { return active && (tr.par == null || tr.par.go.activeChain); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineLoop.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className)
        {
            Type t = EngineLoop.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no script class named " + className); return null; }
            return AddComponent(t);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddRaw(componentType);
            if (c is MonoBehaviour) ((MonoBehaviour)c).Sync();
            return c;
        }

        internal Component AddRaw(Type t)
        {
            if (t == typeof(Transform)) return tr;
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { c = (Component)RuntimeHelpers.GetUninitializedObject(t); }
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour) EngineLoop.scripts.Add((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            // On a placeholder object, asking for a missing engine (non-script) component adds
            // one, and the first concrete subtype by name is picked when the type is abstract;
            // Unity returns null instead.
            return placeholder && Art(type) ? AddComponent(Concrete(type)) : null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in comps) if (c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component { return comps.OfType<T>().ToArray(); }

        /// <summary>
        /// Placeholder objects get the same add-on-demand fallback as GetComponent.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), false, found, true);
            if (found.Count > 0) return found[0];
            return placeholder && Art(typeof(T)) ? (T)AddComponent(Concrete(typeof(T))) : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), includeInactive, found, false);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, Type type, bool inactive, List<T> found, bool first)
        {
            if (!inactive && !g.activeChain) return;
            foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) { found.Add((T)(object)c); if (first) return; }
            foreach (Transform k in g.tr.kids) { Collect(k.go, type, inactive, found, first); if (first && found.Count > 0) return; }
        }

        static bool Art(Type t)
        {
            return t.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t)
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(Transform);
        }

        static Type Concrete(Type t)
        {
            Type c;
            if (!concrete.TryGetValue(t, out c))
                concrete[t] = c = t.IsAbstract ? t.Assembly.GetTypes().Where(x => !x.IsAbstract && t.IsAssignableFrom(x)).OrderBy(x => x.Name).First() : t;
            return c;
        }

        public void SendMessage(string methodName) { Send(methodName, false, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Send(methodName, true, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options); }

        internal void Send(string method, bool hasArg, object arg, SendMessageOptions options)
        {
            bool any = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour && EngineLoop.Call((MonoBehaviour)c, method, hasArg, arg)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (GameObject g in EngineLoop.objects)
            {
                if (g.destroyed || !g.activeInHierarchy || g.nm != parts[0] || (name[0] == '/' && g.tr.par != null)) continue;
                if (parts.Length == 1) return g;
                Transform t = g.tr.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag string is accepted, and one that no active object has gives an empty array;
            // Unity throws for a tag not defined in its tag manager.
            return EngineLoop.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }
}
