/*
 * The maker's framework object, created in scene 0 and kept across scenes. Awake loads the saved
 * data and the app config, creates the DorvaraAds bridge and starts the ad services and Flurry;
 * Update ticks them and adds the frame time to the total play time, which is saved on pause and
 * on quit with the rest of the saved data.
 */
using UnityEngine;

namespace CalneNor
{
    public class CalneNor : MonoBehaviour
    {
        public static CalneNor instance;

        /// <summary>
        /// Lets the framework's files reach the global bridge as CalneNor.DorvaraAds.
        /// </summary>
        public class DorvaraAds : global::DorvaraAds
        {
        }

        void Awake()
        {
            if (instance != null)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);

            SavedData.Load();
            AppConfig.Load();
            global::DorvaraAds dorvaraAds = DorvaraAds.Instance;
            AdServices.Init();
            FlurryWrapper.Init();
        }

        void Update()
        {
            AdServices.Update();
            FlurryWrapper.Update();
            SavedData.total_play_time += Time.deltaTime;
        }

        void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                SavedData.Save();
            }
        }

        void OnApplicationQuit()
        {
            SavedData.Save();
        }
    }
}
