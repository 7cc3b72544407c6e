// Stand-in for Unity's Application: data folder from GAME_DATA_DIR, an Android player, OpenURL recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static readonly List<string> s_OpenedUrls = new List<string>();
        internal static bool s_QuitRequested;

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "petroom-game");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Fixed to Android, whatever the host.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only records and logs the URL; nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            s_OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        /// <summary>
        /// Marks the quit and messages active objects, but the program keeps running, unlike
        /// Unity's Quit.
        /// </summary>
        public static void Quit()
        {
            if (s_QuitRequested)
            {
                return;
            }
            s_QuitRequested = true;
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (go.activeInHierarchy)
                {
                    EngineLoop.Send(go, "OnApplicationQuit", null);
                }
            }
        }
    }
}
