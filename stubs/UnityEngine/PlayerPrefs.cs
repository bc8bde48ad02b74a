// Stand-in for Unity's UnityEngine.PlayerPrefs (engine): kept in memory, read on first use from and
// written by Save() to playerprefs.txt in Application.persistentDataPath, one "key\ttype\tvalue" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> data;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data != null)
                {
                    return data;
                }
                data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3)
                        {
                            string value = Unescape(parts[2]);
                            data[Unescape(parts[0])] = parts[1] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
                                : parts[1] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                        }
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// Save is the only member of this stub that writes the file, whereas Unity also writes
        /// preferences by itself when the application quits.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Data)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                lines.Add(Escape(pair.Key) + "\t" + type + "\t" + Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        /// <summary>
        /// A missing key gives "", 0 or 0f here; Unity also has overloads that take the caller's
        /// own default, which this stub lacks.
        /// </summary>
        public static string GetString(string key)
        {
            return Data.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static int GetInt(string key)
        {
            return Data.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Data.TryGetValue(key, out object value) && value is float f ? f : 0f;
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Data[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Data[key] = value;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                b.Append(c);
            }
            return b.ToString();
        }
    }
}
