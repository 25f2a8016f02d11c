// Stand-in for Unity's player loop (Unity 4): the frame, script messages, coroutines, timers, end-of-frame destroys and level loads; the host's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static Dictionary<string, string> settings;
        public static float Step = 1f / 30f;
        /// <summary>
        /// Unity loads a level from its built scene; here the old roots are destroyed and this
        /// callback, if set, is all that fills the new level, with its exceptions logged.
        /// </summary>
        public static Action<string> SceneBuilder;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(MonoBehaviour m, string name, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        internal static List<(Object o, float due)> doomed = new List<(Object, float)>();
        internal static string pendingLevel;
        internal static AsyncOperation pendingOp;
        internal static float pendingAt;
        internal static int frame;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>
        /// Stub-only: read once from the file named by ENGINE_SETTINGS, else engine.settings beside
        /// the program. Each line splits at its first '=', lines with no key before it are skipped,
        /// and a later duplicate key overrides an earlier one. A missing file gives an empty
        /// dictionary.
        /// </summary>
        public static Dictionary<string, string> Settings
        {
            get
            {
                if (settings != null) return settings;
                settings = new Dictionary<string, string>();
                string path = Environment.GetEnvironmentVariable("ENGINE_SETTINGS");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "engine.settings");
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) settings[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                    }
                return settings;
            }
            set { settings = value; }
        }

        /// <summary>
        /// An empty value counts as missing and gives the fallback.
        /// </summary>
        internal static string Setting(string key, string fallback)
        {
            string v;
            return Settings.TryGetValue(key, out v) && v.Length > 0 ? v : fallback;
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>
        /// Time moves by the fixed Step each frame, and realtimeSinceStartup is also counted in
        /// Step rather than wall-clock time. The loop calls no FixedUpdate or OnGUI, unlike Unity.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.frameCount = frame;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Step;
            MonoBehaviour[] list = scripts.ToArray();
            foreach (MonoBehaviour s in list) if (!s.started && Runs(s)) { s.started = true; Call(s, "Start", false, null); }
            foreach (MonoBehaviour s in list) if (s.started && Runs(s)) Call(s, "Update", false, null);
            foreach (Coroutine c in routines.ToArray()) if (!c.done && c.frame != frame && c.Ready()) c.Step();
            RunInvokes();
            foreach (MonoBehaviour s in list) if (s.started && Runs(s)) Call(s, "LateUpdate", false, null);
            EndOfFrame();
        }

        static bool Runs(MonoBehaviour s) { return !s.destroyed && s.en && s.go.activeInHierarchy; }

        static void RunInvokes()
        {
            if (invokes.Count == 0) return;
            float now = Time.time;
            var due = invokes.Where(v => now >= v.due).ToList();
            invokes.RemoveAll(v => v.m.destroyed || (now >= v.due && v.rate <= 0f));
            for (int i = 0; i < invokes.Count; i++)
                if (now >= invokes[i].due) invokes[i] = (invokes[i].m, invokes[i].name, invokes[i].due + invokes[i].rate, invokes[i].rate);
            foreach (var v in due) if (!v.m.destroyed) Call(v.m, v.name, false, null);
        }

        static void EndOfFrame()
        {
            if (doomed.Count > 0)
            {
                float now = Time.time;
                var list = doomed.Where(d => d.due <= now).ToList();
                doomed.RemoveAll(d => d.due <= now);
                foreach (var d in list) DestroyNow(d.o);
            }
            Sweep();
            if (pendingLevel != null && (pendingOp == null || Time.realtimeSinceStartup >= pendingAt)) LoadNow();
        }

        static void Sweep()
        {
            scripts.RemoveAll(s => s.destroyed);
            objects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(c => c.done);
        }

        static void LoadNow()
        {
            string level = pendingLevel;
            AsyncOperation op = pendingOp;
            pendingLevel = null;
            pendingOp = null;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && (object)g.transform.par == null && !g.keep && !g.prefab) DestroyNow(g);
            Sweep();
            Application.loadedLevelName = level;
            if (SceneBuilder != null)
            {
                try { SceneBuilder(level); }
                catch (Exception e) { Log(e); }
            }
            if (op != null) op.isDone = true;
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject)
            {
                GameObject g = (GameObject)o;
                List<GameObject> tree = new List<GameObject>();
                Tree(g, tree);
                foreach (GameObject x in tree)
                    foreach (Component c in x.comps.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).live) { ((MonoBehaviour)c).live = false; Call((MonoBehaviour)c, "OnDisable", false, null); }
                foreach (GameObject x in tree)
                    foreach (Component c in x.comps.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Call((MonoBehaviour)c, "OnDestroy", false, null);
                if ((object)g.transform.par != null) g.transform.par.kids.Remove(g.transform);
                foreach (GameObject x in tree)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, null);
                    }
                }
            }
            else if (o is Component)
            {
                Component c = (Component)o;
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null && m.live) { m.live = false; Call(m, "OnDisable", false, null); }
                if (m != null && m.awoken) Call(m, "OnDestroy", false, null);
                if (m != null) StopRoutines(m, null);
                if (c.go != null) c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Tree(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform k in g.transform.kids.ToArray()) Tree(k.go, list);
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).Sync();
            foreach (Transform k in g.transform.kids.ToArray()) SyncTree(k.go);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, name);
            routines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in routines) if (c.owner == (object)owner && (name == null || c.name == name)) c.done = true;
        }

        static MethodInfo Method(Type type, string name, bool hasArg)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, hasArg), out found)) return found;
            MethodInfo other = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.ContainsGenericParameters) continue;
                    int n = mi.GetParameters().Length;
                    if (n == (hasArg ? 1 : 0)) { found = mi; break; }
                    if (n <= 1 && other == null) other = mi;
                }
            return methods[(type, name, hasArg)] = found ?? other;
        }

        static object Invoke(MonoBehaviour m, MethodInfo mi, object arg)
        {
            ParameterInfo[] ps = mi.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
                args = new object[] { arg == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : arg };
            try { return mi.Invoke(m, args); }
            catch (Exception e) { Log(e); return null; }
        }

        internal static bool Call(MonoBehaviour m, string name, bool hasArg, object arg)
        {
            MethodInfo mi = Method(m.GetType(), name, hasArg);
            if (mi == null) return false;
            IEnumerator e = Invoke(m, mi, arg) as IEnumerator;
            if (e != null) StartRoutine(m, e, null);
            return true;
        }

        internal static object Result(MonoBehaviour m, string name, bool hasArg, object arg)
        {
            MethodInfo mi = Method(m.GetType(), name, hasArg);
            return mi == null ? null : Invoke(m, mi, arg);
        }

        internal static void Log(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogException(e);
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (!types.TryGetValue(name, out t))
                types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(y => y != null).ToArray(); } })
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return t;
        }

        /// <summary>
        /// Stub-only reset: every object and component is marked destroyed without OnDisable or
        /// OnDestroy, all queues, the frame count and Time values are zeroed (timeScale back to 1),
        /// and PlayerPrefs.prefs, the Resources cache and the settings are dropped.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.comps) c.destroyed = true;
            }
            objects.Clear(); scripts.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
            pendingLevel = null; pendingOp = null; frame = 0; SceneBuilder = null;
            Time.time = 0f; Time.deltaTime = 0f; Time.timeScale = 1f; Time.realtimeSinceStartup = 0f; Time.frameCount = 0;
            Application.loadedLevelName = "";
            PlayerPrefs.prefs = null;
            Resources.cache.Clear();
            settings = null;
        }

        /// <summary>
        /// Stub-only: live objects whose root is not a prefab, inactive ones included.
        /// </summary>
        public static List<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed && !g.transform.root.go.prefab).ToList();
        }
    }
}
