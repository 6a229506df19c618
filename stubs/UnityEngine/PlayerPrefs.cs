// Stand-in for UnityEngine.PlayerPrefs: typed key/value pairs written through to PlayerPrefs.txt in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v = Lookup(key);
            return v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v = Lookup(key);
            return v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store(key, value);
        }

        public static void SetString(string key, string value)
        {
            Store(key, value ?? "");
        }

        // Every Set already writes the file.
        public static void Save()
        {
            Load();
            var sb = new StringBuilder();
            foreach (var pair in values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : pair.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        // For tests: forget what is in memory and read the file again.
        public static void Reload()
        {
            loadedFrom = null;
            Load();
        }

        static object Lookup(string key)
        {
            Load();
            object v;
            return values.TryGetValue(key, out v) ? v : null;
        }

        static void Store(string key, object value)
        {
            Load();
            values[key] = value;
            // Unity keeps Set values in memory and writes them to disk on Save or when the
            // application quits. Here each Store ends in Save, so every single Set rewrites the
            // whole file from the dictionary.
            Save();
        }

        // Reads the file once per persistentDataPath.
        static void Load()
        {
            if (loadedFrom == Application.persistentDataPath)
            {
                return;
            }
            loadedFrom = Application.persistentDataPath;
            values.Clear();
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                if (parts[0] == "i")
                {
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (parts[0] == "f")
                {
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    values[key] = text;
                }
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
