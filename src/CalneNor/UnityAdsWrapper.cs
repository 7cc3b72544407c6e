/*
 * Connects the game's ad slots to Unity Ads using ids read from network config. SetData must run
 * before the load callbacks, since they report loads under the configured interstitial and
 * rewarded ids. LoadAd holds at most one interstitial and one rewarded AdData at a time, and the
 * unload helpers empty and release them so that a new load can be accepted.
 */
namespace CalneNor
{
	/// <summary>
	/// Class that holds references to Unity Ads SDK. 
	/// </summary>
	public class UnityAdsWrapper : AdService
	{
		private AdData interstitial_ad;
		private AdData rewarded_video_ad;
		private string gameID;
		private bool testMode;
		private string activeAdType;
		private string interstitialID;
		private string rewardedID;

		public UnityAdsWrapper()
		{
			service_id = 16;
		}

        public override void SetData(AppConfigAdNetwork _data)
        {
            base.SetData(_data);
            gameID = _data.settings.key1;
            interstitialID = _data.settings.key2;
            rewardedID = _data.settings.key3;
            // Only a value of exactly 1 turns test mode on, and test mode gates DebugLog output.
            testMode = (_data.settings.test_mode == 1);
        }

		public override void Init()
		{
			state = STATE_INITED;
		}

		public override bool LoadAd(AdData _ad)
		{
			bool result = false;
           	if (_ad.state != AdData.STATE_NOT_LOADED)
			{
				return false;
			}
				
			// A type whose slot is already held is refused with false, even when this AdData is
			// not yet loaded.
			if (_ad.type == "interstitial" && interstitial_ad == null)
			{
				interstitial_ad = _ad;
				interstitial_ad.SetStartedLoading();
				result = true;
			}
			else if (_ad.type == "video" && rewarded_video_ad == null)
			{
				rewarded_video_ad = _ad;
				rewarded_video_ad.SetStartedLoading();
				result = true;
			}
			
			return result;
		}
		
		public override bool ShowAd(AdData _ad)
		{
			return false;
		}

		private void InterstitialLoaded()
		{
			SetAdLoaded(interstitialID, "interstitial");
			TrackEvent(EVENT_LOADED, location_showing, "interstitial");
		}

		private void InterstitialUnload()
		{
			interstitial_ad.SetEmpty();
			interstitial_ad = null;
		}

		public void RewardedVideoLoaded()
		{
			SetAdLoaded(rewardedID, "video");
			TrackEvent(EVENT_LOADED, location_showing, "video");
		}

		private void RewardedAdUnload()
		{
			rewarded_video_ad.SetEmpty();
			rewarded_video_ad = null;
		}

		public override void Update()
		{
		}

		private void DebugLog(string _message)
		{
			if(testMode) UnityEngine.Debug.LogWarning(_message);
		}
	}
}
