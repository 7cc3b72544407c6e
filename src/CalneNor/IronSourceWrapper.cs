/*
 * Connects the ironSource SDK to the shared AdService flow, holding at most one interstitial and
 * one rewarded video AdData at a time in two slots. LoadAd fills a slot and marks its ad as
 * loading or already loaded. SDK callbacks later mark the ad loaded or clear the slot, and ShowAd
 * checks SDK readiness, shows the ad and frees the slot. The completed flag is reset when a video
 * is shown, set by the reward callback and read when the video closes. Init must run after
 * SetData, since it passes the stored key to the SDK.
 */
using UnityEngine;

namespace CalneNor
{
    public class IronSourceWrapper : AdService
    {
        string APP_KEY;

        /// <summary>
        /// Pending interstitial slot; while it is non-null, LoadAd refuses another interstitial,
        /// and UnloadInterstitial empties the ad and clears the slot.
        /// </summary>
        AdData interstitial_ad = null;
        AdData rewarded_video_ad = null;
        bool completed = false;

        public IronSourceWrapper ()
        {
            service_id = 7;
            completed = false;
        }

        void OnApplicationPause (bool isPaused)
        {
            IronSource.Agent.onApplicationPause (isPaused);
        }

        public override void SetData (AppConfigAdNetwork _data)
        {
            base.SetData (_data);
            APP_KEY = _data.settings.key1;
        }

        public override void Init ()
        {
            // Adds the ironSource event component to the shared game object only if it is missing,
            // so a second Init does not add another one.
            if (CalneNor.instance.gameObject.GetComponent<IronSourceEvents> () == null)
            {
                CalneNor.instance.gameObject.AddComponent<IronSourceEvents> ();
            }

            // SDK init
            IronSource.Agent.init (APP_KEY);
            IronSource.Agent.setConsent(false);
	
            //INTERSTITIAL
            IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
            IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
            IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
            IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
            IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
            //REWARDED VIDEO
            IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
            IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;

            IronSource.Agent.validateIntegration();

            state = STATE_INITED;
        }

		private void LoadInterstitial(AdData _ad)
		{
            // Unlike the rewarded path, interstitials need an explicit SDK load;
            // InterstitialAdReadyEvent or a failure callback later settles the slot.
            IronSource.Agent.loadInterstitial ();
            interstitial_ad = _ad;
			interstitial_ad.SetStartedLoading();
		}
		private void UnloadInterstitial()
		{
            if (interstitial_ad != null)
            {
			    interstitial_ad.SetEmpty();
                interstitial_ad = null;
            }
		}

		private void LoadRewardedVideo(AdData _ad)
		{
            // No SDK call is made here; the ad waits in the slot until
            // RewardedVideoAvailabilityChangedEvent marks it loaded.
            rewarded_video_ad = _ad;
		    rewarded_video_ad.SetStartedLoading();
		}
		private void UnloadRewardedVideo()
		{
            if (rewarded_video_ad != null)
            {
                rewarded_video_ad.SetEmpty ();
                rewarded_video_ad = null;
            }
		}

		// AdService Overriden Functions

		public override bool LoadAd (AdData _ad)
		{
			bool ret = false;

			// Only an AdData in state 0 is accepted; ret stays false for any other state, for a
			// filled slot and for an unknown type.
			if (_ad.state != AdData.STATE_NOT_LOADED)
			{
				return ret;
			}

			if (_ad.type == "interstitial" && interstitial_ad == null)
			{
                LoadInterstitial (_ad);
                ret = true;
			}
			if (_ad.type == "video" && rewarded_video_ad == null)
			{
                // If the SDK already reports a video available, the ad is marked loaded at once
                // instead of waiting for an availability event.
                if (IronSource.Agent.isRewardedVideoAvailable())
                {
                    rewarded_video_ad = _ad;
                    rewarded_video_ad.SetLoaded();
                    ret = true;
                }
                else
                {
                    LoadRewardedVideo (_ad);
                    ret = true;
                }
			}

			return ret;
		}

		public override bool ShowAd (AdData _ad)
		{
            bool ret = false;

            // Readiness comes from the SDK, not from the AdData state, so showing succeeds even if
            // the ready callback was missed.
            if (_ad.type == "interstitial" && IronSource.Agent.isInterstitialReady())
            {
                TrackEvent (EVENT_SHOW, location_showing, "interstitial");
                IronSource.Agent.showInterstitial();
                ret = true;
                // The slot is freed right after showing, so the next LoadAd can queue another
                // interstitial while this one is on screen.
                UnloadInterstitial ();

                state = STATE_SHOWING;
            }
            if (_ad.type == "video" && IronSource.Agent.isRewardedVideoAvailable())
            {
    			TrackEvent (EVENT_SHOW, location_showing, "video");
    			IronSource.Agent.showRewardedVideo ();
                UnloadRewardedVideo ();
                ret = true;
                // Reset before the video plays; RewardedVideoAdRewardedEvent sets it and
                // RewardedVideoAdClosedEvent passes it to AdCompleted, so closing early reports
                // false.
                completed = false;
                state = STATE_SHOWING;
			}

            return ret;
		}

		// Callback functions

		//INTERSTITIAL

		private void InterstitialAdLoadFailedEvent(IronSourceError error)
		{
            Debug.Log("IronSourceWrapper InterstitialAdLoadFailedEvent ");
            // Clearing the slot empties the AdData so it can be requested again.
            UnloadInterstitial ();
		}

		private void InterstitialAdShowSucceededEvent()
		{
		}

		private void InterstitialAdShowFailedEvent(IronSourceError error)
		{
            Debug.Log("IronSourceWrapper InterstitialAdShowFailedEvent");
            UnloadInterstitial ();
            AdCompleted (false);
		}

		private void InterstitialAdClickedEvent()
		{	
            TrackEvent (EVENT_CLICK, location_showing, "interstitial");
		}

		private void InterstitialAdClosedEvent()
		{
            TrackEvent (EVENT_FINISHED, location_showing, "interstitial");
            // Interstitials always count as completed; state then returns to 1 so the service is
            // idle again.
            AdCompleted (true);

            state = STATE_INITED;


		}

		void InterstitialAdReadyEvent()
		{
            Debug.Log("IronSourceWrapper InterstitialAdReadyEvent");
            interstitial_ad?.SetLoaded ();
            TrackEvent (EVENT_LOADED, location_showing, "interstitial");
		}

		private void InterstitialAdOpenedEvent()
		{
		}


		//REWARDED VIDEO

		private void RewardedVideoAdOpenedEvent()
		{
		}

		private void RewardedVideoAdClosedEvent()
		{
            TrackEvent (EVENT_FINISHED, location_showing, "video");
            AdCompleted (completed);
            state = STATE_INITED;
		}

		private void RewardedVideoAvailabilityChangedEvent(bool available)
		{
			Debug.Log("IronSourceWrapper RewardedVideoAvailabilityChangedEvent " + available);
			// A video becoming available marks the held ad loaded unless its state is already 2.
			if (available && rewarded_video_ad != null && rewarded_video_ad.state != AdData.STATE_LOADED)
			{
				rewarded_video_ad.SetLoaded();
			}
		}

		private void RewardedVideoAdStartedEvent()
		{
		}

		private void RewardedVideoAdEndedEvent()
		{
		}

		private void RewardedVideoAdClickedEvent(IronSourcePlacement placement)
		{
            TrackEvent (EVENT_CLICK, location_showing, "video");
		}
		/************* RewardedVideo API *************/
		private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
		{

            Debug.Log("IronSourceWrapper RewardedVideoAdRewardedEvent ");

            // The placement is ignored; only the flag is set, for the close callback to read.
            completed = true;

		}

		private void RewardedVideoAdShowFailedEvent(IronSourceError error)
		{
            Debug.Log("IronSourceWrapper RewardedVideoAdShowFailedEvent " + error);
            AdCompleted (false);
		}

	}
}
