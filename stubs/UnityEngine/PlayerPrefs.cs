// Stand-in for Unity 4: PlayerPrefs, kept in a plain text file (one "key<TAB>value" a line) whose path the host sets.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path_ = "playerprefs.prefs";
        static Dictionary<string, string> values;

        // Host call: where the file lives.
        public static string path { get { return path_; } set { path_ = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path_))
                        foreach (string line in File.ReadAllLines(path_))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        /// <summary>
        /// This stub turns newlines and tabs in the value into spaces, which keeps one key per file
        /// line; Unity stores the string unchanged.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value.Replace("\n", " ").Replace("\t", " "); }
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path_, lines);
        }
    }
}
