// Stand-in for Unity's PlayerPrefs (UnityEngine): typed values in memory, written to one file the host names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_Path;

        // Loads the file when it exists (format: one "type<TAB>key<TAB>value" line per key, i/f/s), else starts empty.
        internal static void SetFile(string path)
        {
            s_Path = path;
            s_Values.Clear();
            if (path == null || !File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                if (parts[0] == "i")
                    s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[0] == "f")
                    s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                else
                    s_Values[key] = value;
            }
        }

        static void Write()
        {
            if (s_Path == null)
                return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(s_Path, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            s_Values[key] = value;
            // Every change rewrites the whole file at once, while Unity keeps changes in memory
            // until Save or until the application quits.
            Write();
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (s_Values.Remove(key))
                Write();
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
            Write();
        }

        public static void Save()
        {
            Write();
        }
    }
}
