// Stand-in for UnityEngine.Application (Unity 4): level loading (an async load taking levelLoadSeconds of real time; a level is loading from the call until its scene is there), paths, platform and language from engine.settings.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name) { EngineLoop.pendingLevel = name; }
        public static bool isLoadingLevel { get { return EngineLoop.pendingLevel != null; } }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation();
            EngineLoop.pendingLevel = levelName;
            EngineLoop.pendingOp = op;
            EngineLoop.pendingAt = Time.realtimeSinceStartup + float.Parse(EngineLoop.Setting("levelLoadSeconds", "0"), System.Globalization.CultureInfo.InvariantCulture);
            return op;
        }

        public static string persistentDataPath
        {
            get
            {
                // Read from engine.settings and created if missing, unlike Unity's fixed
                // per-platform folder.
                string p = Path.GetFullPath(EngineLoop.Setting("persistentDataPath", "save"));
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string dataPath { get { return Path.GetFullPath(EngineLoop.Setting("dataPath", AppContext.BaseDirectory)).TrimEnd('/'); } }
        public static RuntimePlatform platform { get { return Enum.Parse<RuntimePlatform>(EngineLoop.Setting("platform", "Android")); } }
        public static SystemLanguage systemLanguage { get { return Enum.Parse<SystemLanguage>(EngineLoop.Setting("systemLanguage", "English")); } }

        /// <summary>
        /// Only logs here, where Unity opens the address in a browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot: " + filename + " (nothing written)"); }
    }
}
