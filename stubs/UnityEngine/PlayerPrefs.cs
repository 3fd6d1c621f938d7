// Stand-in for Unity's engine (UnityEngine): PlayerPrefs; not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// What a device keeps: int, float and string values by key, in the file
    /// Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), rewritten on every change.
    /// File: one value a line, "int|float|string TAB key TAB value", keys in ordinal order; in key
    /// and value a backslash, tab, newline and carriage return are written \\, \t, \n, \r.
    /// A value is read back only as the type it was set with (else the default), as in Unity.
    /// </summary>
    public static class PlayerPrefs
    {
        static SortedDictionary<string, object> sValues;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static SortedDictionary<string, object> Values
        {
            get
            {
                if (sValues == null) Load();
                return sValues;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>Writes the file (every change does so already).</summary>
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string kind = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Forgets the values in memory; the next use reads the file again.</summary>
        internal static void Reload() { sValues = null; }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static void Load()
        {
            sValues = new SortedDictionary<string, object>(StringComparer.Ordinal);
            string path = FilePath;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), text = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "int":
                        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) sValues[key] = i;
                        break;
                    case "float":
                        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) sValues[key] = f;
                        break;
                    case "string":
                        sValues[key] = text;
                        break;
                }
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
