/*
 * Runs interstitial and rewarded video ads through the Google Mobile Ads SDK and translates its
 * events into calls on the AdService base class. SetData must run first to supply the app id, then
 * Init starts the SDK and subscribes to the shared rewarded video instance, and only then can
 * LoadAd and ShowAd be used. SDK callbacks report loads through SetAdLoaded, shows through
 * AdStarted and the end of an ad through AdCompleted, each also sent to TrackEvent. The completed
 * field carries the outcome between the open, reward and close events.
 */
using System;
using GoogleMobileAds.Api;
using CalneNor;
using UnityEngine;

namespace CalneNor
{
	public class AdMobWrapper : AdService
	{
		/// <summary>
		/// Reset to false whenever an ad opens, then set to true by the reward callback for videos
		/// or on close for interstitials, and read when the ad closes.
		/// </summary>
		bool completed;
		private string app_id;
		
		private InterstitialAd interstitial_ad;
		private RewardBasedVideoAd rewarded_ad;

		public AdMobWrapper ()
		{
			service_id = 5;
			completed = false;
		}

		public override void SetData (AppConfigAdNetwork _data)
		{
			base.SetData (_data);
			// Init reads this key1 value as the app id, so it is unset if SetData has not run
			// before Init.
			app_id = _data.settings.key1;
		}

		public override void Init ()
		{
			Debug.Log("AdMobWrapper Init with app_id: "+app_id);
			MobileAds.Initialize(app_id);
			// The rewarded ad is a shared instance, so calling Init again adds every handler a
			// second time and each event then fires twice.
			rewarded_ad = RewardBasedVideoAd.Instance;

			rewarded_ad.OnAdLoaded += RewardedVideoLoadedEvent;
			rewarded_ad.OnAdFailedToLoad += RewardedVideoFailedToLoadEvent;
			rewarded_ad.OnAdOpening += RewardedVideoOpenedEvent;
			rewarded_ad.OnAdStarted += RewardedVideoStartedEvent;
			rewarded_ad.OnAdRewarded += RewardedVideoCompletedEvent;
			rewarded_ad.OnAdClosed += RewardedVideoClosedEvent;
			rewarded_ad.OnAdLeavingApplication += RewardedVideoClickedEvent;
			
			state = STATE_INITED;
		}

		public override bool LoadAd (AdData _ad)
		{
			// Only ads whose state is 0 start a load; any other state returns false without making
			// a request.
			if (_ad.state != AdData.STATE_NOT_LOADED)
			{
				return false;
			}
			
			if (_ad.type == "interstitial")
			{
				_ad.SetStartedLoading();
				
				// Every load builds a new InterstitialAd and destroys the old one, so events are
				// subscribed only on the newest instance.
				if (interstitial_ad != null)
				{
					interstitial_ad.Destroy();
				}
				
				interstitial_ad = new InterstitialAd(_ad.key);
				interstitial_ad.OnAdLoaded += InterstitialOnLoadEvent;
				interstitial_ad.OnAdFailedToLoad += InterstitialFailedToLoadEvent;
				interstitial_ad.OnAdOpening += InterstitialOpenedEvent;
				interstitial_ad.OnAdClosed += InterstitialClosedEvent;
				interstitial_ad.OnAdLeavingApplication += InterstitialClickedEvent;
				
				AdRequest request = new AdRequest.Builder().Build();
				
				interstitial_ad.LoadAd(request);
				Debug.Log("AdMobWrapper loading interstitial: "+_ad.key);
				return true;
				
			}
			else if (_ad.type == "video")
			{
				_ad.SetStartedLoading();
				
				AdRequest request = new AdRequest.Builder().Build();
				
				// Uses the shared instance set in Init, with the ad unit key passed on each
				// request; if Init has not run, rewarded_ad is still null here.
				rewarded_ad.LoadAd(request, _ad.key);
				Debug.Log("AdMobWrapper loading rewarded video: "+_ad.key);
				return true;
			}
			
			// An unrecognised type returns false and leaves the ad's state unchanged.
			return false;
		}

		public override bool ShowAd (AdData _ad)
		{
			if (_ad.type == "interstitial")
			{
				// The ad is marked empty before the loaded check, so if nothing is loaded, ShowAd
				// still returns true, but no open or close events follow.
				_ad.SetEmpty();
				if (interstitial_ad != null && interstitial_ad.IsLoaded())
				{
					interstitial_ad.Show();
				}
				
				Debug.Log("AdMobWrapper showing interstitial");
				state = STATE_SHOWING;
				
				return true;
				
			}
			else if (_ad.type == "video")
			{
				_ad.SetEmpty();
				if (rewarded_ad != null && rewarded_ad.IsLoaded())
				{
					rewarded_ad.Show();
				}
				
				Debug.Log("AdMobWrapper showing rewarded video");
				state = STATE_SHOWING;
				return true;
			}
			
			return false;
		}

		#region Events

		public void InterstitialOnLoadEvent(object sender, EventArgs args)
		{
			// The SDK event carries no reference to the ad, so the base class receives only the ad
			// type.
			SetAdLoaded(null, "interstitial");
			TrackEvent(EVENT_LOADED, location_showing, "interstitial");
		}

		public void InterstitialFailedToLoadEvent(object sender, AdFailedToLoadEventArgs args)
		{
			// A failed load is only logged, so the ad keeps the state it was given by
			// SetStartedLoading.
			Debug.Log ("AdMobWrapper Interstitial failed to load with message: "+args.Message);
		}

		public void InterstitialOpenedEvent(object sender, EventArgs args)
		{
			completed = false;
			AdStarted();
			TrackEvent(EVENT_SHOW, location_showing, "interstitial");
		}

		public void InterstitialClosedEvent(object sender, EventArgs args)
		{
			// An interstitial counts as completed on any close, however soon the user closes it.
			completed = true;
			AdCompleted(completed);
			TrackEvent(EVENT_FINISHED, location_showing, "interstitial");
		}

		public void InterstitialClickedEvent(object sender, EventArgs args)
		{
			TrackEvent(EVENT_CLICK, location_showing, "interstitial");
		}

		public void RewardedVideoLoadedEvent(object sender, EventArgs args)
		{
			SetAdLoaded(null, "video");
			TrackEvent(EVENT_LOADED, location_showing, "video");
		}

		public void RewardedVideoFailedToLoadEvent(object sender, AdFailedToLoadEventArgs args)
		{
			Debug.Log ("AdMobWrapper Rewarded Video failed to load with message: "+args.Message);
		}

		public void RewardedVideoOpenedEvent(object sender, EventArgs args)
		{
			completed = false;
			AdStarted();
			TrackEvent(EVENT_SHOW, location_showing, "video");
		}

		public void RewardedVideoStartedEvent(object sender, EventArgs args)
		{
			
		}

		public void RewardedVideoClosedEvent(object sender, EventArgs args)
		{
			// Reports whether the reward fired between open and close: open sets false, the reward
			// sets true, and then close calls AdCompleted(true). Closing before the reward gives
			// AdCompleted(false).
			AdCompleted(completed);
			TrackEvent(EVENT_FINISHED, location_showing, "video");
		}

		public void RewardedVideoCompletedEvent(object sender, Reward args)
		{
			// The reward amount and type in args are ignored; only the fact that the reward fired
			// is recorded.
			completed = true;
		}

		public void RewardedVideoClickedEvent(object sender, EventArgs args)
		{
			// Leaving the application during the video is recorded as a click.
			TrackEvent(EVENT_CLICK, location_showing, "video");
		}
		#endregion



	} // end class 
} // end namespace
