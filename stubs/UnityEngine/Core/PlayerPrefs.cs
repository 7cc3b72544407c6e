// Stand-in for Unity's PlayerPrefs: integers kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> s_Ints;
        private static string s_File;

        private static Dictionary<string, int> Ints()
        {
            string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
            if (s_Ints == null || s_File != file)
            {
                s_File = file;
                s_Ints = new Dictionary<string, int>();
                if (File.Exists(file))
                {
                    try
                    {
                        s_Ints = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) ?? new Dictionary<string, int>();
                    }
                    catch (JsonException e)
                    {
                        Debug.LogWarning("PlayerPrefs: unreadable " + file + ": " + e.Message);
                    }
                }
            }
            return s_Ints;
        }

        // Forgets what was read, so the next access reads the file again (tests switch GAME_DATA_DIR).
        internal static void Reload()
        {
            s_Ints = null;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Ints().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> ints = Ints();
            ints[key] = value;
            // Each SetInt rewrites the whole file at once in this stub, whereas Unity keeps
            // changes in memory until PlayerPrefs.Save or quit.
            File.WriteAllText(s_File, JsonSerializer.Serialize(ints));
        }
    }
}
