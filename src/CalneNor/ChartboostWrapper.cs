/*
 * Connects the Chartboost SDK to the shared AdService flow. SetData keeps the two keys, Init
 * creates the SDK session and subscribes to its callbacks, and LoadAd and ShowAd start caching and
 * showing. Results come back only through the callbacks, which mark ads loaded, send tracking
 * events and report start and completion. Init must run after SetData and before any LoadAd,
 * because it passes the stored keys to the SDK and attaches the handlers. The completed field is
 * shared between the display, complete and dismiss callbacks to decide what AdCompleted receives.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace CalneNor
{
    public class ChartboostWrapper : AdService
    {
        /// <summary>
        /// Says whether a shown ad counts as finished; the dismiss callbacks read it and pass it to
        /// AdCompleted.
        /// </summary>
        bool completed = false;

        string app_id;
        string app_signature;

        public ChartboostWrapper ()
        {
            service_id = 1;
            completed = false;
        }

        public override void SetData (AppConfigAdNetwork _data)
        {
            base.SetData (_data);
            // key1 and key2 become the app id and signature that Init hands to CreateWithAppId.
            app_id = _data.settings.key1;
            app_signature = _data.settings.key2;
        }

        public override void Init ()
        {
            // On the amazon platform the SDK is switched to its Amazon setting before the session
            // is created.
            if (AppConfig.platform_name == "amazon")
            {
                ChartboostSDK.CBSettings.SetAsAmazon ();
            }
            ChartboostSDK.Chartboost.CreateWithAppId (app_id, app_signature);

            // listen to events for Interstitial
            ChartboostSDK.Chartboost.shouldDisplayInterstitial += ShouldDisplayInterstitial;
            ChartboostSDK.Chartboost.didCacheInterstitial += DidCacheInterstitial;
            ChartboostSDK.Chartboost.didClickInterstitial += DidClickInterstitial;
            ChartboostSDK.Chartboost.didCloseInterstitial += DidCloseInterstitial;
            ChartboostSDK.Chartboost.didDismissInterstitial += DidDismissInterstitial;
            ChartboostSDK.Chartboost.didFailToLoadInterstitial += DidFailToLoadInterstitial;

            // listen to events for Rewarded Video
            ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += ShouldDisplayRewardedVideo;    
            ChartboostSDK.Chartboost.didCacheRewardedVideo += DidCacheRewardedVideo;
            ChartboostSDK.Chartboost.didClickRewardedVideo += DidClickRewardedVideo;
            ChartboostSDK.Chartboost.didCloseRewardedVideo += DidCloseRewardedVideo;
            ChartboostSDK.Chartboost.didDismissRewardedVideo += DidDismissRewardedVideo;
            ChartboostSDK.Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
            ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += DidFailToLoadVideo;
            ChartboostSDK.Chartboost.willDisplayVideo += WillDisplayVideo;

            // state becomes 1 only after every handler is attached; ShowAd later moves it to 2.
            state = STATE_INITED;
        }

        public override bool LoadAd(AdData _ad)
        {
            // Only an AdData in state 0 starts loading; any other state returns false, so an ad
            // that is pending or already loaded is not cached twice. An unknown type also returns
            // false.
            if (_ad.state != AdData.STATE_NOT_LOADED)
            {
                return false;
            }

            if (_ad.type == "interstitial")
            {
                _ad.SetStartedLoading();
                // The AdData key names the Chartboost location to cache.
                ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.locationFromName (_ad.key));
                Debug.Log ("Chartboost loading interstitial: " + _ad.key);
                return true;
            }
            else if (_ad.type == "video")
            {
                _ad.SetStartedLoading();
                ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.locationFromName (_ad.key));
                Debug.Log ("Chartboost loading rewarded video: " + _ad.key);
                return true;
            }
            return false;
        }

        public override bool ShowAd (AdData _ad)
        {
            if (_ad.type == "interstitial")
            {
                // The AdData is emptied before showing, whether or not the cache callback has
                // arrived, so LoadAd will accept it again.
                _ad.SetEmpty();
                ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.locationFromName (_ad.key));
                Debug.Log ("Chartboost showing interstitial");
                state = STATE_SHOWING;
                return true;
            }
            else if (_ad.type == "video")
            {
                _ad.SetEmpty();
                ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.locationFromName (_ad.key));
                Debug.Log ("Chartboost showing rewarded video");
                state = STATE_SHOWING;
                return true;
            }
            return false;
        }

        // Chartboost Events

        public bool ShouldDisplayInterstitial (ChartboostSDK.CBLocation _cb_location)
        {
            // Tracking uses location_showing rather than the callback's location; returning true
            // lets the SDK display the ad.
            TrackEvent (EVENT_SHOW, location_showing, "interstitial");
            AdStarted ();

            return true;
        }

        public void DidCacheInterstitial (ChartboostSDK.CBLocation _cb_location)
        {
            // The location's string form is the key handed to SetAdLoaded, the same kind of name
            // LoadAd passed to locationFromName.
            string key = _cb_location.ToString ();
            SetAdLoaded (key, "interstitial");
            
            TrackEvent (EVENT_LOADED, location_showing, "interstitial");
        }

        public void DidClickInterstitial (ChartboostSDK.CBLocation _cb_location)
        {
            TrackEvent (EVENT_CLICK, location_showing, "interstitial");
        }

        public void DidCloseInterstitial (ChartboostSDK.CBLocation _cb_location)
        {
        }

        public void DidDismissInterstitial (ChartboostSDK.CBLocation _cb_location)
        {
            TrackEvent (EVENT_FINISHED, location_showing, "interstitial");
            // Interstitials always report completion as true when dismissed.
            completed = true;
            AdCompleted (completed);
        }

        public void DidFailToLoadInterstitial (ChartboostSDK.CBLocation _cb_location, ChartboostSDK.CBImpressionError _error)
        {
            Debug.Log ("Chartboost failed to load interstitial: " + _cb_location.ToString () + ", " + _error);
            SetAdFailedToLoad (_cb_location.ToString (), "interstitial");
        }

        public bool ShouldDisplayRewardedVideo (ChartboostSDK.CBLocation _cb_location)
        {
            TrackEvent (EVENT_SHOW, location_showing, "video");
            AdStarted ();
            // Reset at display, so a video dismissed before DidCompleteRewardedVideo reports
            // false: display followed by dismiss with no completion gives AdCompleted(false).
            completed = false;
            return true;
        }

        public void DidCacheRewardedVideo (ChartboostSDK.CBLocation _cb_location)
        {
            string key = _cb_location.ToString ();
            SetAdLoaded (key, "video");
            
            TrackEvent (EVENT_LOADED, location_showing, "video");
        }

        public void DidClickRewardedVideo (ChartboostSDK.CBLocation _cb_location)
        {
            TrackEvent (EVENT_CLICK, location_showing, "video");
        }

        public void DidCloseRewardedVideo (ChartboostSDK.CBLocation _cb_location)
        {
        }

        public void DidDismissRewardedVideo (ChartboostSDK.CBLocation _cb_location)
        {
            TrackEvent (EVENT_FINISHED, location_showing, "video");
            AdCompleted (completed);
        }

        public void DidCompleteRewardedVideo (ChartboostSDK.CBLocation _cb_location, int rew)
        {
            // The reward amount is ignored; only the flag is set, and DidDismissRewardedVideo
            // reads it.
            completed = true;
        }

        public void DidFailToLoadVideo (ChartboostSDK.CBLocation _cb_location, ChartboostSDK.CBImpressionError _error)
        {
            Debug.Log ("Chartboost failed to load rewarded video: " + _cb_location.ToString () + ", " + _error);
            SetAdFailedToLoad (_cb_location.ToString (), "video");
        }

        public void WillDisplayVideo (ChartboostSDK.CBLocation _cb_location)
        {
         
        }

        public override void Update ()
        {

        }
    }
}
