// Stand-in for Unity's PlayerPrefs, not Unity itself: the values live in a plain text file in the
// working directory, a "key=value" line each, so a restarted program finds what was saved.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key, int defaultValue)
        {
            string saved;
            int value;
            return _Read().TryGetValue(key, out saved) && int.TryParse(saved, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string saved;
            float value;
            return _Read().TryGetValue(key, out saved) && float.TryParse(saved, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            _Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteAll()
        {
            File.Delete(FileName);
        }

        private static Dictionary<string, string> _Read()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FileName))
            {
                foreach (var line in File.ReadAllLines(FileName))
                {
                    var parts = line.Split('=', 2);
                    if (parts.Length == 2)
                    {
                        values[parts[0]] = parts[1];
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Each Set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// and writes them to disk on PlayerPrefs.Save or when the application quits.
        /// </summary>
        private static void _Write(string key, string value)
        {
            var values = _Read();
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FileName, lines);
        }
    }
}
