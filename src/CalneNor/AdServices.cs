/*
 * Runs the ad networks listed in AppConfig. Init creates the wrapper for each network, gives it its
 * slots and starts loading them; Update ticks the wrappers, empties slots that took longer than
 * their preload timeout and reloads empty ones. ShowAd shows the first loaded slot; state then
 * goes from Idle (0) to AdDisplaying (1) and, when the ad closes or fails, to AdDisplayFinished (2).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalneNor
{
    public static class AdServices
    {
        public static class AdStates
        {
            public const int Idle = 0;
            public const int AdDisplaying = 1;
            public const int AdDisplayFinished = 2;
        }

        /// <summary>
        /// Seconds an emptied slot waits, counted from its last load, before it is loaded again.
        /// </summary>
        const float RELOAD_DELAY = 5f;

        public static int state = AdStates.Idle;

        public static List<AdService> services = new List<AdService>();
        static Action<bool> callback;

        public static void Init()
        {
            services.Clear();
            foreach (AppConfigAdNetwork network in AppConfig.ad_networks)
            {
                AdService service = CreateService(network.service_id);
                if (service == null)
                {
                    Debug.LogWarning("AdServices: no wrapper for service " + network.service_id);
                    continue;
                }
                service.SetData(network);
                service.Init();
                services.Add(service);
                foreach (AdData ad in service.ads)
                {
                    service.LoadAd(ad);
                }
            }
        }

        static AdService CreateService(int _service_id)
        {
            switch (_service_id)
            {
                case 1: return new ChartboostWrapper();
                case 3: return new SuperAwesomeWrapper();
                case 4: return new KidozWrapper();
                case 5: return new AdMobWrapper();
                case 7: return new IronSourceWrapper();
                case 16: return new UnityAdsWrapper();
                case 17: return new CalneNorWrapper();
            }
            return null;
        }

        public static void Update()
        {
            foreach (AdService service in services)
            {
                service.Update();
                foreach (AdData ad in service.ads)
                {
                    if (ad.state == AdData.STATE_LOADING && Time.time > ad.load_started + ad.preload_timeout)
                    {
                        ad.SetEmpty();
                    }
                    if (ad.state == AdData.STATE_NOT_LOADED && service.state == AdService.STATE_INITED && Time.time >= ad.load_started + RELOAD_DELAY)
                    {
                        service.LoadAd(ad);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the first loaded slot that is not a panel. True means an ad is starting and state
        /// is AdDisplaying until it ends; false means nothing was shown and state is unchanged.
        /// Refused while an ad is on screen.
        /// </summary>
        public static bool ShowAd(string location, Action<bool> cb = null)
        {
            if (state == AdStates.AdDisplaying)
            {
                return false;
            }

            int previous = state;
            foreach (AdService service in services)
            {
                foreach (AdData ad in service.ads)
                {
                    if (ad.state != AdData.STATE_LOADED || ad.type == "panel")
                    {
                        continue;
                    }
                    service.location_showing = location;
                    callback = cb;
                    state = AdStates.AdDisplaying;
                    if (service.ShowAd(ad))
                    {
                        return true;
                    }
                    callback = null;
                    state = previous;
                }
            }
            return false;
        }

        /// <summary>
        /// Called by AdService.AdCompleted when an ad closes or fails.
        /// </summary>
        public static void AdFinished(bool _completed)
        {
            state = AdStates.AdDisplayFinished;
            Action<bool> cb = callback;
            callback = null;
            if (cb != null)
            {
                cb(_completed);
            }
        }

        /// <summary>
        /// Shows the first loaded panel; does nothing when none is loaded.
        /// </summary>
        public static void ShowPanel()
        {
            foreach (AdService service in services)
            {
                foreach (AdData ad in service.ads)
                {
                    if (ad.state == AdData.STATE_LOADED && ad.type == "panel")
                    {
                        service.location_showing = "panel";
                        service.ShowAd(ad);
                        return;
                    }
                }
            }
        }

        public static void HidePanel()
        {
            foreach (AdService service in services)
            {
                service.HidePanelAd(true);
            }
        }
    }
}
