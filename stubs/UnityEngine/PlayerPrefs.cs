// Stand-in for UnityEngine.PlayerPrefs (Unity 4): saved key/value settings, kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] kv = line.Split('\t');
                        if (kv.Length == 2) prefs[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
                    }
                return prefs;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v; int i; return Prefs.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
        /// <summary>
        /// Writes the whole file on every call; Unity keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Prefs[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }
    }
}
