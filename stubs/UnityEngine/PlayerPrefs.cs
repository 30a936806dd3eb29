// Stand-in for Unity's PlayerPrefs: not Unity itself. Kept in PlayerPrefs.txt in the working folder,
// so what one run stores is there the next time. A missing string reads "", a missing number 0.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";
        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] parts = line.Split('\t');
                            string key = System.Uri.UnescapeDataString(parts[1]);
                            string text = System.Uri.UnescapeDataString(parts[2]);
                            values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                                : parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Every Set rewrites the whole file here, whereas Unity keeps changes in memory and writes
        /// them to disk only on Save or when the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = value;
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                builder.Append(kind).Append('\t').Append(System.Uri.EscapeDataString(pair.Key)).Append('\t').Append(System.Uri.EscapeDataString(text)).Append('\n');
            }
            File.WriteAllText(file, builder.ToString());
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }
}
