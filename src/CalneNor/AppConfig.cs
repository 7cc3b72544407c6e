/*
 * The app's configuration: the account, the platform, the settings the ad and analytics wrappers
 * read and the list of ad networks. Load reads the default config (Resources/config.json, shipped
 * with the code as an embedded resource; Load(json) reads any other) with JsonUtility and sets
 * state to 1 (ready).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace CalneNor
{
    /// <summary>
    /// Every field is static and keeps its default until a Load succeeds; AdServices.Init walks
    /// ad_networks, so with no config loaded it creates no services.
    /// </summary>
    public static class AppConfig
    {
        /// <summary>
        /// Compared against the end of each embedded resource name, so the resource is found
        /// whatever prefix its name carries.
        /// </summary>
        public const string CONFIG_FILE = "config.json";

        /// <summary>
        /// 0 until Load has run, then 1 (ready).
        /// </summary>
        public static int state = 0;
        public static int account = 0;
        public static string platform_name = "";
        public static Settings settings = new Settings();
        public static List<AppConfigAdNetwork> ad_networks = new List<AppConfigAdNetwork>();

        /// <summary>
        /// JsonUtility fills these fields by matching their names with the keys of the settings
        /// object in the JSON; a key that is absent leaves its field at the default.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public string ga_id;
            public string flurry_id;

            public bool adolf_debug_mode;
            public int adolf_connection_speed_limit;
            public bool adolf_auto_interstitial_pre_cache;
            public bool adolf_auto_interstitial_video_pre_cache;
            public bool adolf_auto_rewarded_video_pre_cache;
            public bool adolf_auto_panel_pre_cache;
            public int adolf_interstitial_pre_cache_limit;
            public int adolf_interstitial_video_pre_cache_limit;
            public int adolf_rewarded_video_pre_cache_limit;
            public int adolf_panel_pre_cache_limit;
            public int adolf_precache_timeout_success;
            public int adolf_precache_timeout_idle;
            public int adolf_precache_timeout_failed;
            public bool adolf_closable_video_enabled;
            public int adolf_interstitial_video_duration;

            public bool adolf_capping_campaign_capping_enabled;
            public bool adolf_capping_creative_capping_enabled;
            public bool adolf_capping_game_capping_enabled;
            public bool adolf_capping_campaigns_in_a_row_capping_enabled;
            public bool adolf_capping_creative_in_a_row_capping_enabled;
            public bool adolf_capping_game_in_a_row_capping_enabled;
            public bool adolf_capping_max_campaigns_per_session_capping_enabled;
            public bool adolf_capping_max_creatives_per_session_capping_enabled;
            public bool adolf_capping_max_game_per_session_capping_enabled;
            public bool adolf_capping_campaigns_capped_by_ad_type;
            public bool adolf_capping_creatives_capped_by_ad_type;
            public bool adolf_capping_games_by_ad_type;
            public int adolf_capping_limit_campaigns_in_a_row;
            public int adolf_capping_limit_creatives_in_a_row;
            public int adolf_capping_limit_games_in_row;
            public int adolf_capping_by_campaign_limit;
            public int adolf_capping_by_creative_limit;
            public int adolf_capping_by_game_limit;
        }

        /// <summary>
        /// Mirrors the top level of the JSON, because JsonUtility fills an object's instance fields
        /// and cannot write AppConfig's statics; Load(json) copies each field across.
        /// </summary>
        [Serializable]
        class ConfigFile
        {
            public int account;
            public string platform_name;
            public Settings settings;
            public List<AppConfigAdNetwork> ad_networks;
        }

        /// <summary>
        /// CalneNor.Awake runs this before AdServices.Init, so the networks are known when the
        /// services are built.
        /// </summary>
        public static void Load()
        {
            Assembly assembly = typeof(AppConfig).Assembly;
            // Array.Find returns the first name that ends with the file name, or null when none
            // does, so with several matches only the first is read.
            string name = Array.Find(assembly.GetManifestResourceNames(), n => n.EndsWith(CONFIG_FILE));
            if (name == null)
            {
                Debug.Log("AppConfig: " + CONFIG_FILE + " is not shipped");
                // Without the resource nothing changes: state stays as it was and every field
                // keeps its value.
                return;
            }

            string json;
            // The using block disposes the reader, and with it the resource stream, once the text
            // has been read.
            using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name)))
            {
                json = reader.ReadToEnd();
            }
            Load(json);
        }

        /// <summary>
        /// Reads a config written as the shipped file is.
        /// </summary>
        public static void Load(string json)
        {
            ConfigFile config = JsonUtility.FromJson<ConfigFile>(json);
            // Each top-level field is overwritten from the parsed file; settings and ad_networks
            // are replaced by the parsed objects, not merged with the old ones.
            account = config.account;
            platform_name = config.platform_name;
            settings = config.settings;
            ad_networks = config.ad_networks;
            // State is set last, so it reads 1 only after every field above has been assigned; if
            // parsing throws, it keeps its old value.
            state = 1;
        }
    }
}
