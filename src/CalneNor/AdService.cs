/*
 * The base of the ad network wrappers. SetData builds the service's slots from its network config;
 * the wrappers override Init, LoadAd and ShowAd and report back through SetAdLoaded,
 * SetAdFailedToLoad, AdStarted and AdCompleted, which AdServices reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalneNor
{
    public class AdService
    {
        public const int STATE_INITED = 1;
        public const int STATE_SHOWING = 2;

        public const string EVENT_LOADED = "loaded";
        public const string EVENT_SHOW = "show";
        public const string EVENT_CLICK = "click";
        public const string EVENT_FINISHED = "finished";

        public int service_id;
        /// <summary>
        /// 0 until Init, then STATE_INITED; STATE_SHOWING while an ad is on screen.
        /// </summary>
        public int state;
        /// <summary>
        /// The location of the ad being shown, as given to AdServices.ShowAd.
        /// </summary>
        public string location_showing = "";
        public List<AdData> ads = new List<AdData>();

        public virtual void SetData(AppConfigAdNetwork _data)
        {
            ads.Clear();
            foreach (AppConfigAdNetwork.Ad ad in _data.ads)
            {
                ads.Add(new AdData(ad.type, ad.key));
            }
        }

        public virtual void Init()
        {
        }

        public virtual bool LoadAd(AdData _ad)
        {
            return false;
        }

        public virtual bool ShowAd(AdData _ad)
        {
            return false;
        }

        public virtual void Update()
        {
        }

        public virtual void HidePanelAd(bool show_animation)
        {
        }

        public void TrackEvent(string _event, string _location, string _ad_type)
        {
            Debug.Log("AdService " + service_id + " | " + _event + " " + _ad_type + " at " + _location);
        }

        /// <summary>
        /// Marks the first slot of this type (and key, unless the key is null) that is not yet
        /// loaded as loaded.
        /// </summary>
        public void SetAdLoaded(string _key, string _type)
        {
            AdData ad = FindAd(_key, _type, AdData.STATE_LOADED);
            if (ad != null)
            {
                ad.SetLoaded();
            }
        }

        public void SetAdFailedToLoad(string _key, string _type)
        {
            AdData ad = FindAd(_key, _type, AdData.STATE_NOT_LOADED);
            if (ad != null)
            {
                ad.SetEmpty();
            }
        }

        AdData FindAd(string _key, string _type, int _skipState)
        {
            foreach (AdData ad in ads)
            {
                if (ad.type == _type && (_key == null || ad.key == _key) && ad.state != _skipState)
                {
                    return ad;
                }
            }
            return null;
        }

        public void AdStarted()
        {
            AdServices.state = AdServices.AdStates.AdDisplaying;
        }

        public void AdCompleted(bool _completed)
        {
            state = STATE_INITED;
            AdServices.AdFinished(_completed);
        }
    }
}
