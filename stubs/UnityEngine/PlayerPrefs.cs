/*
 * Stand-in for Unity's PlayerPrefs: int values kept in a small file in the persistent data folder,
 * one "key<TAB>value" line each, read on first use and written on every change.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static Dictionary<string, int> _values;
        private static string _filePath;

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// Returns 0 when the key is missing.
        /// </summary>
        public static int GetInt(string key)
        {
            int value;
            Values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, int> pair in Values)
            {
                text.Append(pair.Key).Append('\t').Append(pair.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            }
            File.WriteAllText(_filePath, text.ToString());
        }

        /// <summary>
        /// Loads the file on first use, and again if the persistent data folder has changed since.
        /// </summary>
        private static Dictionary<string, int> Values
        {
            get
            {
                string filePath = Path.Combine(Application.persistentDataPath, FileName);
                if (_values == null || _filePath != filePath)
                {
                    _filePath = filePath;
                    _values = Load(filePath);
                }
                return _values;
            }
        }

        private static Dictionary<string, int> Load(string filePath)
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (!File.Exists(filePath))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(filePath))
            {
                int tab = line.LastIndexOf('\t');
                if (tab > 0)
                {
                    values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
                }
            }
            return values;
        }
    }
}
