/*
 * Connects the Kidoz SDK to the shared AdService flow. Init subscribes to interstitial and
 * rewarded callbacks, LoadAd requests one ad of the given type, and ShowAd empties the AdData and
 * shows it. Loaded callbacks carry no key, so SetAdLoaded gets null along with the type. Load
 * failure and no-fill callbacks do nothing, which leaves the AdData as LoadAd set it.
 */
using UnityEngine;

namespace CalneNor
{
    public class KidozWrapper : AdService
    {
        /// <summary>
        /// Decides the value given to AdCompleted on close: interstitials set it true when opened,
        /// and videos clear it when started and set it when done.
        /// </summary>
        bool completed = false;

        string dev_id;
        string token;

        public KidozWrapper ()
        {
            service_id = 4;
            completed = false;
        }

        public override void SetData (AppConfigAdNetwork _data)
        {
            base.SetData (_data);
            dev_id = _data.settings.key1;
            token = _data.settings.key2;
        }

        public override void Init ()
        {
            KidozSDK.Kidoz.interstitialOpen += InterstitialOpened; 
            KidozSDK.Kidoz.interstitialClose += InterstitialClosed;
            KidozSDK.Kidoz.interstitialReady += InterstitialLoaded;
            KidozSDK.Kidoz.interstitialOnLoadFail += InterstitialFailedToLoad;
            KidozSDK.Kidoz.interstitialOnNoOffers += InterstitialNoFill;

            KidozSDK.Kidoz.onRewardedDone += RewardedVideoCompleted;
            KidozSDK.Kidoz.onRewardedVideoStarted += RewardedVideoStarted;
            KidozSDK.Kidoz.rewardedOpen += RewardedVideoOpened; 
            KidozSDK.Kidoz.rewardedClose += RewardedVideoClosed;
            KidozSDK.Kidoz.rewardedReady += RewardedVideoLoaded;
            KidozSDK.Kidoz.rewardedOnLoadFail += RewardedVideoFailedToLoad;
            KidozSDK.Kidoz.rewardedOnNoOffers += RewardedVideoNoFill;

            // state 1 marks the service ready; ShowAd sets it to 2, and no callback here sets it
            // back.
            state = STATE_INITED;
        }

        public override bool LoadAd (AdData _ad)
        {
            // Only an ad in state 0 loads; any other state and any unknown type return false.
            if (_ad.state != AdData.STATE_NOT_LOADED)
            {
                return false;
            }

            if (_ad.type == "interstitial")
            {
                _ad.SetStartedLoading();
                KidozSDK.Kidoz.loadInterstitialAd (false);
                return true;
            }
            else if (_ad.type == "video")
            {
                _ad.SetStartedLoading();
                KidozSDK.Kidoz.loadRewardedAd (false);
                return true;
            }
            return false;
        }

        public override bool ShowAd (AdData _ad)
        {
            if (_ad.type == "interstitial")
            {
                // The AdData is emptied before the SDK shows the ad, without checking that the
                // ready callback arrived.
                _ad.SetEmpty();
                KidozSDK.Kidoz.showInterstitial ();
                state = STATE_SHOWING;
                return true;
            }
            else if (_ad.type == "video")
            {
                _ad.SetEmpty();
                KidozSDK.Kidoz.showRewarded();
                state = STATE_SHOWING;
                return true;
            }
            return false;
        }

        // Kidoz Events

        void InterstitialOpened(string _value)
        {
            TrackEvent (EVENT_SHOW, location_showing, "interstitial");
            AdStarted ();
            // Set on open, so any interstitial that opens reports completed when it closes.
            completed = true;
        }

        void InterstitialClosed(string _value)
        {
            TrackEvent (EVENT_FINISHED, location_showing, "interstitial");
            AdCompleted (completed);
        }

        void InterstitialLoaded(string _value)
        {
            SetAdLoaded (null, "interstitial");

            TrackEvent (EVENT_LOADED, location_showing, "interstitial");

        }

        void InterstitialFailedToLoad(string _value)
        {
        }

        void InterstitialNoFill(string _value)
        {
        }

        void RewardedVideoCompleted(string _value)
        {
            completed = true;

        }

        void RewardedVideoStarted(string _value)
        {
            TrackEvent (EVENT_SHOW, location_showing, "video");
            AdStarted ();
            // Cleared at start, so closing before onRewardedDone gives AdCompleted(false), while
            // start, done, close gives true.
            completed = false;
        }

        void RewardedVideoOpened(string _value)
        {
        }

        void RewardedVideoClosed(string _value)
        {
            TrackEvent (EVENT_FINISHED, location_showing, "video");
            AdCompleted (completed);
        }

        void RewardedVideoLoaded(string _value)
        {
            SetAdLoaded (null, "video");

            TrackEvent (EVENT_LOADED, location_showing, "video");
        }

        void RewardedVideoFailedToLoad(string _value)
        {
        }

        void RewardedVideoNoFill(string _value)
        {
        }

        public override void Update ()
        {

        }
    }
}
