/*
 * The game's saved data: string values by key, kept in memory and written by Save as JSON
 * (SavedDataParserPairs) to a file under Application.persistentDataPath. The file is read on first
 * use; first_run is true when there was no file. Numbers are stored in the invariant culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace CalneNor
{
    public static class SavedData
    {
        public const string FILE_NAME = "saved_data.json";
        const string KEY_TOTAL_PLAY_TIME = "total_play_time";

        static Dictionary<string, string> data;
        static bool firstRun;
        static double totalPlayTime;

        public static bool first_run
        {
            get { Load(); return firstRun; }
        }

        /// <summary>
        /// Seconds played over all sessions; CalneNor adds each frame's time.
        /// </summary>
        public static double total_play_time
        {
            get { Load(); return totalPlayTime; }
            set { Load(); totalPlayTime = value; }
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
        }

        /// <summary>
        /// Reads the file once; later calls do nothing.
        /// </summary>
        public static void Load()
        {
            if (data != null)
            {
                return;
            }
            data = new Dictionary<string, string>();
            firstRun = !File.Exists(FilePath);
            if (!firstRun)
            {
                SavedDataParserPairs saved = JsonUtility.FromJson<SavedDataParserPairs>(File.ReadAllText(FilePath));
                if (saved != null && saved.pairs != null)
                {
                    foreach (SavedDataParserPair pair in saved.pairs)
                    {
                        data[pair.k] = pair.v;
                    }
                }
            }
            string time;
            if (!data.TryGetValue(KEY_TOTAL_PLAY_TIME, out time) || !double.TryParse(time, NumberStyles.Float, CultureInfo.InvariantCulture, out totalPlayTime))
            {
                totalPlayTime = 0;
            }
        }

        public static void Save()
        {
            Load();
            data[KEY_TOTAL_PLAY_TIME] = totalPlayTime.ToString("R", CultureInfo.InvariantCulture);
            SavedDataParserPairs saved = new SavedDataParserPairs();
            saved.pairs = new List<SavedDataParserPair>();
            foreach (KeyValuePair<string, string> entry in data)
            {
                SavedDataParserPair pair = new SavedDataParserPair();
                pair.k = entry.Key;
                pair.v = entry.Value;
                saved.pairs.Add(pair);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonUtility.ToJson(saved));
        }

        /// <summary>
        /// Forgets every value, including the play time; the file keeps them until the next Save.
        /// </summary>
        public static void Clear()
        {
            Load();
            data.Clear();
            totalPlayTime = 0;
        }

        public static int GetInt(string key, int def = 0)
        {
            string value = GetString(key);
            int result;
            if (value == null || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return def;
            }
            return result;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string def = null)
        {
            Load();
            string value;
            if (data.TryGetValue(key, out value))
            {
                return value;
            }
            return def;
        }

        public static void SetString(string key, string value)
        {
            Load();
            data[key] = value;
        }

        /// <summary>
        /// The stored JSON text, or def (null by default) when the key is absent.
        /// </summary>
        public static string GetJSON(string key, string def = null)
        {
            return GetString(key, def);
        }

        public static void SetJSON(string key, string value)
        {
            SetString(key, value);
        }
    }
}
