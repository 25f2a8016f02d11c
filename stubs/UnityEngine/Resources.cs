// Stand-in for UnityEngine.Resources (Unity 4): data files under Resources/ load as TextAssets, .prefab files as their object tree, .png files as Texture2Ds; other art loads as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance == null || systemTypeInstance == typeof(Object) ? null : systemTypeInstance;
            string key = path + "|" + (t == null ? "" : t.FullName);
            Object o;
            if (cache.TryGetValue(key, out o) && o != null) return o;
            string name = Path.GetFileName(path);
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            // With no matching file, Load still returns an object, a placeholder GameObject or a
            // blank instance of the asked type, where Unity returns null.
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
            if (file != null && file.EndsWith(".prefab") && (t == null || t == typeof(GameObject)))
                o = PrefabFile.Read(name, file);
            else if (file != null && file.EndsWith(".png") && (t == null || t == typeof(Texture2D)))
            {
                Texture2D tex = new Texture2D(0, 0) { nm = name };
                tex.LoadImage(File.ReadAllBytes(file));
                o = tex;
            }
            else if (file != null && (t == null || t == typeof(TextAsset)))
                o = new TextAsset { nm = name, data = File.ReadAllBytes(file) };
            else if (t == null || t == typeof(GameObject))
                o = new GameObject(name) { prefab = true, placeholder = true };
            else
            {
                try { o = (Object)Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { o = (Object)RuntimeHelpers.GetUninitializedObject(t); }
                o.nm = name;
            }
            return cache[key] = o;
        }

        /// <summary>
        /// Empty here; Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}
