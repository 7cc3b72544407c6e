using tv.superawesome.common;
using tv.superawesome.sdk.publisher;
using UnityEngine;

namespace CalneNor
{
	/// <summary>
	/// Class that holds references to Super Awesome Ads SDK. 
	/// </summary>
	public class SuperAwesomeWrapper : AdService
	{
		public SuperAwesomeWrapper()
		{
			service_id = 3;
			completed = false;

		}

		public override void Init()
		{
			#if !TTOONS_ADS_DISABLED
				AwesomeAds.init(true);
			#endif
			#if !TTOONS_ADS_DISABLED
				SAInterstitialAd.setConfigurationProduction();
				SAInterstitialAd.disableTestMode();
				SAInterstitialAd.setOrientationAny();
				// Init the interstitial ad event listening
				SAInterstitialAd.setCallback(InterstitialEvent);
			#endif

			#if !TTOONS_ADS_DISABLED
				SAVideoAd.setConfigurationProduction();
				SAVideoAd.disableTestMode();
				SAVideoAd.setOrientationAny();
				// Init the video ad event listening
				SAVideoAd.setCallback(RewardedVideoEvent);
			#endif

			interstitial_key = null;
			rewarded_video_key = null;

			state = STATE_INITED;
		}

		public override bool LoadAd(AdData _ad)
		{
			if (_ad.state != AdData.STATE_NOT_LOADED)
			{
				return false;
			}

		    int ad_key = SelectKeyForLoad(_ad);

			if(_ad.type == "interstitial")
			{
				_ad.SetStartedLoading();
				_ad.preload_timeout = 3600;
			#if !TTOONS_ADS_DISABLED
				SAInterstitialAd.load(ad_key);
			#endif
				return true;
			}
			else if(_ad.type == "video")
			{
				_ad.SetStartedLoading();
				_ad.preload_timeout = 3600;
			#if !TTOONS_ADS_DISABLED
				SAVideoAd.load(ad_key);
			#endif
				return true;
			}

			return false;
		}

	    public override bool ShowAd(AdData _ad)
		{
            int ad_key = SelectKeyForShow(_ad);

			if (_ad.type == "interstitial")
			{
				_ad.SetEmpty();
			#if !TTOONS_ADS_DISABLED
				if(SAInterstitialAd.hasAdAvailable(ad_key))
				{
					SAInterstitialAd.play(ad_key);
					state = STATE_SHOWING;
					return true;
				}
			#endif
			}
			else if (_ad.type == "video")
			{
				_ad.SetEmpty();
			#if !TTOONS_ADS_DISABLED
				if(SAVideoAd.hasAdAvailable(ad_key))
				{
					SAVideoAd.play(ad_key);
					state = STATE_SHOWING;
					return true;
				}
			#endif
			}

			return false;
		}

        private int SelectKeyForLoad(AdData _ad)
        {
            if (interstitial_key == null && _ad.type == "interstitial")
            {
                interstitial_key = _ad.key;
            }
            if (rewarded_video_key == null && _ad.type == "video")
            {
                rewarded_video_key = _ad.key;
            }

            string[] keys = _ad.key.Split(';');
            int [] keys_arr = parseStringArrToIntArr(keys);

            return keys_arr[UnityEngine.Random.Range(0, keys_arr.Length)];
        }

        private int SelectKeyForShow(AdData _ad)
        {
            string[] keys = _ad.key.Split(';');
            int[] keys_arr = parseStringArrToIntArr(keys);

		#if !TTOONS_ADS_DISABLED
			for (int i = 0; i < keys_arr.Length; i++)
			{
				if (_ad.type == "interstitial")
				{
					if (SAInterstitialAd.hasAdAvailable(keys_arr[i]))
					{
						return keys_arr[i];
					}
				}
				else if (_ad.type == "video")
				{
					if (SAVideoAd.hasAdAvailable(keys_arr[i]))
					{
						return keys_arr[i];
					}
				}
			}
		#endif

            return 0;
        }

        private int[] parseStringArrToIntArr(string[] _strings_array)
        {
            int[] ints = new int[_strings_array.Length];
            for(int i = 0; i < _strings_array.Length; i++)
            {
                ints[i] = int.Parse(_strings_array[i]);
            }
            return ints;
        }

		private bool completed;
		private string interstitial_key;
		private string rewarded_video_key;

		public void InterstitialEvent(int _placement_id, SAEvent _event)
		{
			switch (_event)
			{
				case SAEvent.adLoaded:
				{
					SetAdLoaded(interstitial_key, "interstitial");
					TrackEvent(EVENT_LOADED, location_showing, "interstitial");
					break;
				}

				case SAEvent.adAlreadyLoaded:
				{
					SetAdLoaded(interstitial_key, "interstitial");
					break;
				}

				case SAEvent.adShown:
				{
					TrackEvent(EVENT_SHOW, location_showing, "interstitial");
					AdStarted();
					completed = true;
					break;
				}

				case SAEvent.adFailedToShow:
				{
					AdCompleted(false);
					break;
				}

				case SAEvent.adClicked:
				{
					TrackEvent(EVENT_CLICK, location_showing, "interstitial");
					break;
				}

				case SAEvent.adClosed:
				{
					TrackEvent(EVENT_FINISHED, location_showing, "interstitial");
					AdCompleted(completed);
					break;
				}
			}
		}

		public void RewardedVideoEvent(int _placement_id, SAEvent _event)
		{
			switch (_event)
			{
				case SAEvent.adLoaded:
				{
					SetAdLoaded(rewarded_video_key, "video");
					TrackEvent(EVENT_LOADED, location_showing, "video");
					break;
				}

				case SAEvent.adEmpty:
				{
					SetAdFailedToLoad(rewarded_video_key, "video");
					break;
				}

				case SAEvent.adAlreadyLoaded:
				{
					SetAdLoaded(rewarded_video_key, "video");
					break;
				}

				case SAEvent.adShown:
				{
					TrackEvent(EVENT_SHOW, location_showing, "video");
					AdStarted();
					completed = false;
					break;
				}

				case SAEvent.adFailedToShow:
				{
					AdCompleted(false);
					break;
				}

				case SAEvent.adClicked:
				{
					TrackEvent(EVENT_CLICK, location_showing, "video");
					break;
				}

				case SAEvent.adEnded:
				{
					completed = true;
					break;
				}

				case SAEvent.adClosed:
				{
					TrackEvent(EVENT_FINISHED, location_showing, "video");
					AdCompleted(completed);
					break;
				}
			}
		}

		public override void Update()
		{
		}
	}
}
