using CalneNor.Ads;
using CalneNor.Ads.Canvas;
using UnityEngine;

namespace CalneNor
{
    public class CalneNorWrapper : AdService
	{
		public CalneNorWrapper()
		{
			service_id = 17;
			completed = false;
		}

		public override void Init()
		{
			CalneNor.DorvaraAds.instance.SetDebugMode(AppConfig.settings.adolf_debug_mode);
			CalneNor.DorvaraAds.instance.Init();
			CalneNor.DorvaraAds.instance.SetGoogleAnalyticsId(AppConfig.settings.ga_id);

            CalneNor.DorvaraAds.instance.ConnectionSpeedLimit(AppConfig.settings.adolf_connection_speed_limit);
            CalneNor.DorvaraAds.instance.AutoCacheInterstitial(AppConfig.settings.adolf_auto_interstitial_pre_cache);
            CalneNor.DorvaraAds.instance.AutoCacheInterstitialVideo(AppConfig.settings.adolf_auto_interstitial_video_pre_cache);
            CalneNor.DorvaraAds.instance.AutoCacheRewardedVideo(AppConfig.settings.adolf_auto_rewarded_video_pre_cache);
            CalneNor.DorvaraAds.instance.InterstitialCacheLimit(AppConfig.settings.adolf_interstitial_pre_cache_limit);
            CalneNor.DorvaraAds.instance.InterstitialVideoCacheLimit(AppConfig.settings.adolf_interstitial_video_pre_cache_limit);
            CalneNor.DorvaraAds.instance.RewardedVideoCacheLimit(AppConfig.settings.adolf_rewarded_video_pre_cache_limit);
            CalneNor.DorvaraAds.instance.AutoCacheDelaySuccess(AppConfig.settings.adolf_precache_timeout_success);
            CalneNor.DorvaraAds.instance.AutoCacheDelayIdle(AppConfig.settings.adolf_precache_timeout_idle);
            CalneNor.DorvaraAds.instance.AutoCacheDelayFailed(AppConfig.settings.adolf_precache_timeout_failed);
            CalneNor.DorvaraAds.instance.AutoCachePanel(AppConfig.settings.adolf_auto_panel_pre_cache);
            CalneNor.DorvaraAds.instance.PanelCacheLimit(AppConfig.settings.adolf_panel_pre_cache_limit);
            CalneNor.DorvaraAds.instance.SetCloseableVideo(AppConfig.settings.adolf_closable_video_enabled);
            CalneNor.DorvaraAds.instance.InterstitialVideoDuration(AppConfig.settings.adolf_interstitial_video_duration);

            CalneNor.DorvaraAds.instance.SetCampaignCappingState(AppConfig.settings.adolf_capping_campaign_capping_enabled);
            CalneNor.DorvaraAds.instance.SetCreativeCappingState(AppConfig.settings.adolf_capping_creative_capping_enabled);
            CalneNor.DorvaraAds.instance.SetGameCappingState(AppConfig.settings.adolf_capping_game_capping_enabled);
            CalneNor.DorvaraAds.instance.SetCampaignInRowCappingState(AppConfig.settings.adolf_capping_campaigns_in_a_row_capping_enabled);
            CalneNor.DorvaraAds.instance.SetCreativeInRowCappingState(AppConfig.settings.adolf_capping_creative_in_a_row_capping_enabled);
            CalneNor.DorvaraAds.instance.SetGameInRowCappingState(AppConfig.settings.adolf_capping_game_in_a_row_capping_enabled);
            CalneNor.DorvaraAds.instance.SetCampaignMaxLoadsCappingState(AppConfig.settings.adolf_capping_max_campaigns_per_session_capping_enabled);
            CalneNor.DorvaraAds.instance.SetCreativeMaxLoadsCappingState(AppConfig.settings.adolf_capping_max_creatives_per_session_capping_enabled);
            CalneNor.DorvaraAds.instance.SetGameMaxLoadsCappingState(AppConfig.settings.adolf_capping_max_game_per_session_capping_enabled);
            CalneNor.DorvaraAds.instance.SetCampaignsCappedByAdType(AppConfig.settings.adolf_capping_campaigns_capped_by_ad_type);
            CalneNor.DorvaraAds.instance.SetCreativeCappedByAdType(AppConfig.settings.adolf_capping_creatives_capped_by_ad_type);
            CalneNor.DorvaraAds.instance.SetGamesCappedByAdType(AppConfig.settings.adolf_capping_games_by_ad_type);
            CalneNor.DorvaraAds.instance.SetCampaignsInRowLimit(AppConfig.settings.adolf_capping_limit_campaigns_in_a_row);
            CalneNor.DorvaraAds.instance.SetCreativeInRowLimit(AppConfig.settings.adolf_capping_limit_creatives_in_a_row);
            CalneNor.DorvaraAds.instance.SetGameInRowLimit(AppConfig.settings.adolf_capping_limit_games_in_row);
            CalneNor.DorvaraAds.instance.SetCappingPerCampaign(AppConfig.settings.adolf_capping_by_campaign_limit);
            CalneNor.DorvaraAds.instance.SetCappingPerCreative(AppConfig.settings.adolf_capping_by_creative_limit);
            CalneNor.DorvaraAds.instance.SetCappingPerGame(AppConfig.settings.adolf_capping_by_game_limit);

            CalneNor.DorvaraAds.OnInterstitialLoaded += OnInterstitialLoaded;
			CalneNor.DorvaraAds.OnInterstitialOpened += OnInterstitialOpened;
			CalneNor.DorvaraAds.OnInterstitialClicked += OnInterstitialClicked;
			CalneNor.DorvaraAds.OnInterstitialClosed += OnInterstitialClosed;
			CalneNor.DorvaraAds.OnInterstitialNoFill += OnInterstitialNoFill;
			CalneNor.DorvaraAds.OnInterstitialError += OnInterstitialError;

			CalneNor.DorvaraAds.OnInterstitialVideoLoaded += OnInterstitialVideoLoaded;
			CalneNor.DorvaraAds.OnInterstitialVideoOpened += OnInterstitialVideoOpened;
			CalneNor.DorvaraAds.OnInterstitialVideoClosed += OnInterstitialVideoClosed;
			CalneNor.DorvaraAds.OnInterstitialVideoCompleted += OnInterstitialVideoCompleted;
			CalneNor.DorvaraAds.OnInterstitialVideoClicked += OnInterstitialVideoClicked;
			CalneNor.DorvaraAds.OnInterstitialVideoNoFill += OnInterstitialVideoNoFill;
			CalneNor.DorvaraAds.OnInterstitialVideoError += OnInterstitialVideoError;

			CalneNor.DorvaraAds.OnRewardedVideoLoaded += OnRewardedVideoLoaded;
			CalneNor.DorvaraAds.OnRewardedVideoOpened += OnRewardedVideoOpened;
			CalneNor.DorvaraAds.OnRewardedVideoClosed += OnRewardedVideoClosed;
			CalneNor.DorvaraAds.OnRewardedVideoCompleted += OnRewardedVideoCompleted;
			CalneNor.DorvaraAds.OnRewardedVideoClicked += OnRewardedVideoClicked;
			CalneNor.DorvaraAds.OnRewardedVideoNoFill += OnRewardedVideoNoFill;
			CalneNor.DorvaraAds.OnRewardedVideoError += OnRewardedVideoError;

			CalneNor.DorvaraAds.OnPanelLoaded += OnPanelLoaded;
			CalneNor.DorvaraAds.OnPanelShow += OnPanelShow;
			CalneNor.DorvaraAds.OnPanelClick += OnPanelClick;
			CalneNor.DorvaraAds.OnPanelNoFill += OnPanelNoFill;
			CalneNor.DorvaraAds.OnPanelError += OnPanelError;

			state = STATE_INITED;
		}

		public override bool LoadAd(AdData _ad)
		{
			if (_ad.state != AdData.STATE_NOT_LOADED)
			{
				return false;
			}

			if(_ad.type == "interstitial")
			{
				_ad.SetStartedLoading();
				#if !TTOONS_ADS_DISABLED
					CalneNor.DorvaraAds.instance.LoadInterstitial();
				#endif
				return true;
			}
			else if(_ad.type == "interstitial_video")
			{
				_ad.SetStartedLoading();
				#if !TTOONS_ADS_DISABLED
					CalneNor.DorvaraAds.instance.LoadInterstitialVideo();
				#endif
				return true;
			}
			else if(_ad.type == "video")
			{
				_ad.SetStartedLoading();
				#if !TTOONS_ADS_DISABLED
					CalneNor.DorvaraAds.instance.LoadRewardedVideo();
				#endif
				return true;
			}
			else if(_ad.type == "panel")
			{
				_ad.SetStartedLoading();
				#if !TTOONS_ADS_DISABLED
					CalneNor.DorvaraAds.instance.LoadPanel();
				#endif
				return true;
			}

			return false;
		}

		public override bool ShowAd(AdData _ad)
		{
			if (_ad.type == "interstitial")
			{
				_ad.SetEmpty();
				state = STATE_SHOWING;
				#if !TTOONS_ADS_DISABLED
					CalneNor.DorvaraAds.instance.ShowInterstitial();
				#endif
				return true;
			}
			else if (_ad.type == "interstitial_video")
			{
				_ad.SetEmpty();
				state = STATE_SHOWING;
                #if !TTOONS_ADS_DISABLED
                CalneNor.DorvaraAds.instance.ShowInterstitialVideo();
                #endif
				return true;
			}
			else if (_ad.type == "video")
			{
				_ad.SetEmpty();
				state = STATE_SHOWING;
                #if !TTOONS_ADS_DISABLED
                CalneNor.DorvaraAds.instance.ShowRewardedVideo();
                #endif
				return true;
			}
			else if (_ad.type == "panel")
			{
				#if !TTOONS_ADS_DISABLED
					CalneNor.DorvaraAds.instance.ShowPanel(true);
				#endif
			}

			return false;
		}

		public override void HidePanelAd(bool show_animation)
		{
			#if !TTOONS_ADS_DISABLED
				CalneNor.DorvaraAds.instance.HidePanel(show_animation);
			#endif
		}

		private bool completed;

		private void OnInterstitialLoaded(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialLoaded");
			SetAdLoaded(null, "interstitial");
			TrackEvent(EVENT_LOADED, location_showing, "interstitial");
		}
		private void OnInterstitialOpened(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialOpened");
			TrackEvent(EVENT_SHOW, location_showing, "interstitial");
			AdStarted();
			completed = true;
		}
		private void OnInterstitialClicked(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialClicked");
			TrackEvent(EVENT_CLICK, location_showing, "interstitial");
		}
		private void OnInterstitialClosed(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialClosed");
			TrackEvent(EVENT_FINISHED, location_showing, "interstitial");
			AdCompleted(completed);
		}
		private void OnInterstitialNoFill(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialNoFill");
		}
		private void OnInterstitialError(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialError with message: " + _event.data);
			AdCompleted(false);
		}

		private void OnInterstitialVideoLoaded(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialVideoLoaded");
			SetAdLoaded(null, "interstitial_video");
			TrackEvent(EVENT_LOADED, location_showing, "interstitial_video");
		}
		private void OnInterstitialVideoOpened(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialVideoOpened");
			TrackEvent(EVENT_SHOW, location_showing, "interstitial_video");
			AdStarted();
			completed = false;
		}
		private void OnInterstitialVideoClosed(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialVideoClosed");
			TrackEvent(EVENT_FINISHED, location_showing, "interstitial_video");
			AdCompleted(completed);
		}
		private void OnInterstitialVideoCompleted(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialVideoCompleted");
			completed = true;
		}
		private void OnInterstitialVideoClicked(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialVideoClicked");
			TrackEvent(EVENT_CLICK, location_showing, "interstitial_video");
		}
		private void OnInterstitialVideoNoFill(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialVideoNoFill");
		}
		private void OnInterstitialVideoError(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnInterstitialVideoError with message: " + _event.data);
			AdCompleted(false);
		}

		private void OnRewardedVideoLoaded(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnRewardedVideoLoaded");
			SetAdLoaded(null, "video");
			TrackEvent(EVENT_LOADED, location_showing, "video");
		}
		private void OnRewardedVideoOpened(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnRewardedVideoOpened");
			TrackEvent(EVENT_SHOW, location_showing, "video");
			AdStarted();
			completed = false;
		}
		private void OnRewardedVideoClosed(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnRewardedVideoClosed");
			TrackEvent(EVENT_FINISHED, location_showing, "video");
			AdCompleted(completed);
		}
		private void OnRewardedVideoCompleted(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnRewardedVideoCompleted");
			completed = true;
		}
		private void OnRewardedVideoClicked(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnRewardedVideoClicked");
			TrackEvent(EVENT_CLICK, location_showing, "video");
		}
		private void OnRewardedVideoNoFill(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnRewardedVideoNoFill");
		}
		private void OnRewardedVideoError(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnRewardedVideoError with message: " + _event.data);
			AdCompleted(false);
		}

		private void OnPanelLoaded(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnPanelLoaded");
			SetAdLoaded(null, "panel");
			TrackEvent(EVENT_LOADED, location_showing, "panel");
		}
		private void OnPanelShow(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnPanelShow");
			TrackEvent(EVENT_SHOW, location_showing, "panel");
		}
		private void OnPanelClick(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnPanelClick");
			TrackEvent(EVENT_CLICK, location_showing, "panel");
		}
		private void OnPanelNoFill(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnPanelNoFill");
		}
		private void OnPanelError(DorvaraAdsEvent _event)
		{
			UnityEngine.Debug.Log("CalneNorWrapper | OnPanelError with message: " + _event.data);
		}
	}
}
