// Stand-in for the Unity engine: PlayerPrefs, kept in a file so that a save outlives a restart.
// The file is Host.PlayerPrefsPath (default AppContext.BaseDirectory + "/PlayerPrefs.txt"); it is read when
// first used or after the path changes (or Host.Reset), and written on every Set (a phone keeps its data
// even without Save). Format: one entry a line, `KIND<TAB>KEY<TAB>VALUE` with KIND i (int) or s (string);
// backslash, tab and line breaks in KEY and VALUE are escaped as \\ \t \n \r.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> values;

        internal static string FilePath
        {
            get { return path ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
            set
            {
                path = value;
                values = null;
            }
        }

        internal static void Unload() { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) values = Read(FilePath);
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Write();
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in values)
            {
                string text = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                sb.Append(e.Value is int ? 'i' : 's').Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        static Dictionary<string, object> Read(string file)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            if (!File.Exists(file)) return d;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                string text = Unescape(parts[2]);
                d[Unescape(parts[1])] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : text;
            }
            return d;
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
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
