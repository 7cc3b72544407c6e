/*
 * One ad slot of a service: its type ("interstitial", "interstitial_video", "video" or "panel"),
 * its key (a placement id) and its load state. AdServices empties a slot that has been loading
 * longer than preload_timeout seconds.
 */
using UnityEngine;

namespace CalneNor
{
    public class AdData
    {
        public const int STATE_NOT_LOADED = 0;
        public const int STATE_LOADING = 1;
        public const int STATE_LOADED = 2;

        public int state = STATE_NOT_LOADED;
        public string type;
        public string key;
        public int preload_timeout = 60;
        public float load_started;

        public AdData(string _type, string _key)
        {
            type = _type;
            key = _key;
        }

        public void SetStartedLoading()
        {
            state = STATE_LOADING;
            load_started = Time.time;
        }

        public void SetLoaded()
        {
            state = STATE_LOADED;
        }

        public void SetEmpty()
        {
            state = STATE_NOT_LOADED;
        }
    }
}
