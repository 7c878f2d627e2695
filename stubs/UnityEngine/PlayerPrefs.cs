// Stand-in for the game engine's API (UnityEngine), headless: values kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> "i:", "f:" or "s:" + value
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    HostReload();
                return values;
            }
        }

        // Host-facing: drop the values in memory and read the file again.
        public static void HostReload()
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                    values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    b.Append(s[i]);
            }
            return b.ToString();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values)
                lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set writes the whole file straight away, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits normally.
            Save();
        }

        static string Get(string key, char kind)
        {
            string v;
            if (Values.TryGetValue(key, out v) && v.Length >= 2 && v[0] == kind)
                return v.Substring(2);
            return null;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
        }


        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }
    }
}
