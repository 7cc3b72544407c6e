using UnityEngine;
using System;


//Native-Bridge to Unity3D for Publishing Ads (interstitial, interstitial-video, rewarded-video & panel). 
public class DorvaraAds : MonoBehaviour
{

	/// <summary>
	/// Wrapper object for the Native-Interface bridge
	/// </summary>
	private static DorvaraAdsAndroid dorvaraAds = 	new DorvaraAdsAndroid();
	private static bool is_initialized = false;

	public static DorvaraAds instance = null;

	/// <summary>
	/// Static handle for returning DorvaraAds singelton object either by creating new or finding already instantiated object to us.
	/// </summary>
	/// <returns>Instance of DorvaraAds GameObject</returns>
	public static DorvaraAds Instance
	{
		get
		{
			if (instance == null)
			{
				SetInstance(Create());
			}
			return instance;
		}
	}

	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialLoaded;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialOpened;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialClicked;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialClosed;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialNoFill;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialError;
				
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialVideoLoaded;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialVideoOpened;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialVideoClosed;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialVideoCompleted;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialVideoClicked;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialVideoNoFill;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnInterstitialVideoError;
		
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnRewardedVideoLoaded;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnRewardedVideoOpened;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnRewardedVideoClosed;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnRewardedVideoCompleted;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnRewardedVideoClicked;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnRewardedVideoNoFill;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnRewardedVideoError;
				
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnPanelLoaded;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnPanelShow;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnPanelClick;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnPanelNoFill;
	public static event Action<CalneNor.Ads.DorvaraAdsEvent> OnPanelError;

	//If there's no DorvaraAds instance, setting this instance as DorvaraAds
	void Awake()
	{
		if (instance == null)
		{
			SetInstance(this);

			
			if(!is_initialized && dorvaraAds != null && instance != null)
			{
				dorvaraAds.Init(instance.gameObject.name);
				setEventCallbacks();
				is_initialized = true;
			}

		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Specifies a gameobject as the runtime DorvaraAds object.
	/// </summary>
	/// <param name="_instance">An instantiated gameobject</param> 
	private static void SetInstance(DorvaraAds _instance)
	{
		instance = _instance;
		DontDestroyOnLoad(instance.gameObject);
	}

	/// <summary>
	/// Create a gameobject as the runtime DorvaraAds object.
	/// </summary>
	/// <returns>An instantiated gameobject</returns> 
	public static DorvaraAds Create()
	{
		if (instance == null)
		{
			return new GameObject("DorvaraAdsEvents").AddComponent<DorvaraAds>();
		}
		return null;
	}

	/// <summary>
	/// Callback on DorvaraAds EventListeners
	/// </summary>
	public void OnInterstitialLoadedCallback(string _message)
	{
		if(OnInterstitialLoaded != null)
		{
			OnInterstitialLoaded(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_LOADED, _message));
		}
	}

	public void OnInterstitialOpenedCallback(string _message)
	{
		if(OnInterstitialOpened != null)
		{
			OnInterstitialOpened(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_OPENED, _message));
		}
	}

	public void OnInterstitialClickedCallback(string _message)
	{
		if(OnInterstitialClicked != null)
		{
			OnInterstitialClicked(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_CLICKED, _message));
		}
	}

	public void OnInterstitialClosedCallback(string _message)
	{
		if(OnInterstitialClosed != null)
		{
			OnInterstitialClosed(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_CLOSED, _message));
		}
	}

	public void OnInterstitialNoFillCallback(string _message)
	{
		if(OnInterstitialNoFill != null)
		{
			OnInterstitialNoFill(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_NOFILL, _message));
		}
	}

	public void OnInterstitialErrorCallback(string _message)
	{
		if(OnInterstitialError != null)
		{
			OnInterstitialError(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_ERROR, _message));
		}
	}
			
	public void OnInterstitialVideoLoadedCallback(string _message)
	{
		if(OnInterstitialVideoLoaded != null)
		{
			OnInterstitialVideoLoaded(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_VIDEO_LOADED, _message));
		}
	}

	public void OnInterstitialVideoOpenedCallback(string _message)
	{
		if(OnInterstitialVideoOpened != null)
		{
			OnInterstitialVideoOpened(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_VIDEO_OPENED, _message));
		}
	}

	public void OnInterstitialVideoClosedCallback(string _message)
	{
		if(OnInterstitialVideoClosed != null)
		{
			OnInterstitialVideoClosed(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_VIDEO_CLOSED, _message));
		}
	}

	public void OnInterstitialVideoCompletedCallback(string _message)
	{
		if(OnInterstitialVideoCompleted != null)
		{
			OnInterstitialVideoCompleted(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_VIDEO_COMPLETED, _message));
		}
	}

	public void OnInterstitialVideoClickedCallback(string _message)
	{
		if(OnInterstitialVideoClicked != null)
		{
			OnInterstitialVideoClicked(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_VIDEO_CLICKED, _message));
		}
	}

	public void OnInterstitialVideoNoFillCallback(string _message)
	{
		if(OnInterstitialVideoNoFill != null)
		{
			OnInterstitialVideoNoFill(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_VIDEO_NOFILL, _message));
		}
	}

	public void OnInterstitialVideoErrorCallback(string _message)
	{
		if(OnInterstitialVideoError != null)
		{
			OnInterstitialVideoError(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.INTERSTITIAL_VIDEO_ERROR, _message));
		}
	}
			
	public void OnRewardedVideoLoadedCallback(string _message)
	{
		if(OnRewardedVideoLoaded != null)
		{
			OnRewardedVideoLoaded(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.REWARDED_VIDEO_LOADED, _message));
		}
	}

	public void OnRewardedVideoOpenedCallback(string _message)
	{
		if(OnRewardedVideoOpened != null)
		{
			OnRewardedVideoOpened(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.REWARDED_VIDEO_OPENED, _message));
		}
	}

	public void OnRewardedVideoClosedCallback(string _message)
	{
		if(OnRewardedVideoClosed != null)
		{
			OnRewardedVideoClosed(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.REWARDED_VIDEO_CLOSED, _message));
		}
	}

	public void OnRewardedVideoCompletedCallback(string _message)
	{
		if(OnRewardedVideoCompleted != null)
		{
			OnRewardedVideoCompleted(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.REWARDED_VIDEO_COMPLETED, _message));
		}
	}

	public void OnRewardedVideoClickedCallback(string _message)
	{
		if(OnRewardedVideoClicked != null)
		{
			OnRewardedVideoClicked(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.REWARDED_VIDEO_CLICKED, _message));
		}
	}

	public void OnRewardedVideoNoFillCallback(string _message)
	{
		if(OnRewardedVideoNoFill != null)
		{
			OnRewardedVideoNoFill(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.REWARDED_VIDEO_NOFILL, _message));
		}
	}

	public void OnRewardedVideoErrorCallback(string _message)
	{
		if(OnRewardedVideoError != null)
		{
			OnRewardedVideoError(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.REWARDED_VIDEO_ERROR, _message));
		}
	}
			
	public void OnPanelLoadedCallback(string _message)
	{
		if(OnPanelLoaded != null)
		{
			OnPanelLoaded(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.PANEL_LOADED, _message));
		}
	}

	public void OnPanelShowCallback(string _message)
	{
		if(OnPanelShow != null)
		{
			OnPanelShow(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.PANEL_SHOW, _message));
		}
	}

	public void OnPanelClickCallback(string _message)
	{
		if(OnPanelClick != null)
		{
			OnPanelClick(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.PANEL_CLICK, _message));
		}
	}

	public void OnPanelNoFillCallback(string _message)
	{
		if(OnPanelNoFill != null)
		{
			OnPanelNoFill(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.PANEL_NOFILL, _message));
		}
	}

	public void OnPanelErrorCallback(string _message)
	{
		if(OnPanelError != null)
		{
			OnPanelError(parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId.PANEL_ERROR, _message));
		}
	}

	private CalneNor.Ads.DorvaraAdsEvent parseEvent(CalneNor.Ads.DorvaraAdsEvent.eventId _event, string _message)
	{
		return new CalneNor.Ads.DorvaraAdsEvent(_event, _message);
	}

	/// <summary>
	/// Intializes the DorvaraAds and it's internal structure in Native Bridge, AdBalancer & AdConnection.
	/// This will cache an initial set of ads based on provided configuration.
	/// </summary>
	public void Init()
	{
		if(!is_initialized && dorvaraAds != null && instance != null)
		{
			dorvaraAds.Init(instance.gameObject.name);
			setEventCallbacks();
			is_initialized = true;
		}
	}
			
	/// <summary>
	/// Sets the idle delay buffer between each ad-request on failure
	/// </summary>
	/// <param name="_delay">Delay time in MilliSeconds. By Default it's 2 Seconds</param>
	public void AutoCacheDelayFailed(Int32 _delay)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.AutoCacheDelayFailed(_delay);
		}
	}
			
	/// <summary>
	/// Sets the idle delay buffer between each session interstitial loads
	/// </summary>
	/// <param name="_delay">Delay time in MilliSeconds. By Default it's 5 Seconds.</param>
	public void AutoCacheDelayIdle(Int32 _delay)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.AutoCacheDelayIdle(_delay);
		}
	}
			
	/// <summary>
	/// Sets break delay buffer between each ad-request on success
	/// </summary>
	/// <param name="_delay">Delay time in MilliSeconds. By Default it's 5 Seconds</param>
	public void AutoCacheDelaySuccess(Int32 _delay)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.AutoCacheDelaySuccess(_delay);
		}
	}
			
	/// <summary>
	/// Sets the maximum limit for allowed connection speed on mobile-data for auto-caching of heavy-ads (interstitial-video, rewarded-video,..).
	/// If current connection speed of a device exceed the provided limit, then auto-trrigering of actions are skipped for current session.
	/// If you set limit as 0 hertz, then auto-caching of ads will be suspended and it will only work on WIFI / LAN connectivity.
	/// </summary>
	/// <param name="_limit">Maximum speed on mobile data. By default it's 0.75 (2g) </param>
	public void ConnectionSpeedLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.ConnectionSpeedLimit(_limit);
		}
	}
			
	/// <summary>
	/// Enables/Disables the debug mode for broadcasting debug messages in all levels.
	/// It's better to keep it disabled for release mode.
	/// </summary>
	/// <param name="_state"> By default, it's false</param>
	public void SetDebugMode(bool _state)
	{
		if(dorvaraAds != null)
		{
			dorvaraAds.SetDebugMode(_state);
		}
	}
			
	/// <summary>
	/// Manually load an interstitial ad for the most appropriate ad-provider for the current campaign.
	/// </summary>
	public void LoadInterstitial()
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.LoadInterstitial();
		}
	}
			
	/// <summary>
	/// Trrigers to show interstitial ad if it's already cached, otherwise loads an interstitial ad and shows ad automatically once it's cached.
	/// </summary>
	public void ShowInterstitial()
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.ShowInterstitial();
		}
	}
			
	/// <summary>
	/// Enables/Disables auto caching for interstitials
	/// </summary>
	public void AutoCacheInterstitial(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.AutoCacheInterstitial(_state);
		}
	}
			
	/// <summary>
	/// Sets the auto caching limit for interstitials in an app session. Auto caching will be disabled for current session once the limit is reached.
	/// </summary>
	/// <param name="_limit">It help to control the distribution of cached interstitials in current session. By default it's 3 for established games and it's 10 for new games </param>
	public void InterstitialCacheLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.InterstitialCacheLimit(_limit);
		}
	}
			
	/// <summary>
	/// Manually load an interstitial-video ad for most appropriate ad-provider for the current campaign. You need to set sequential in-row order to serve creatives based on their storage size
	/// </summary>
	public void LoadInterstitialVideo()
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.LoadInterstitialVideo();
		}
	}
			
	/// <summary>
	/// Trrigers to show interstitial-video ad if it's already cached, otherwise loads an interstitial-video ad and shows ad automatically once it's cached.
	/// </summary>
	public void ShowInterstitialVideo()
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.ShowInterstitialVideo();
		}
	}
			
	/// <summary>
	/// Enables/Disables auto caching for interstitial-videos. You need to set sequential in-row order to serve creatives based on their storage size.
	/// </summary>
	public void AutoCacheInterstitialVideo(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.AutoCacheInterstitialVideo(_state);
		}
	}
			
	/// <summary>
	/// Sets the auto caching limit for interstitial-videos in an app session. Auto caching will be disabled for current session once the limit is reached.
	/// </summary>
	/// <param name="_limit">It help to control the distribution of cached interstitial-videos in current session. By default it's 3.</param>
	public void InterstitialVideoCacheLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.InterstitialVideoCacheLimit(_limit);
		}
	}
	
	/// <summary>
	/// Set the maximum duration for loaded interstitial-video ads. Ads having duration higher will be removed from caching list
	/// </summary>
	/// <param name="_duration">Duration in seconds. By default it's -1 and it allows any duration. </param>
	public void InterstitialVideoDuration(Int32 _duration)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.InterstitialVideoDuration(_duration);
		}
	}
			
	/// <summary>
	/// Manually load a rewarded-video ad for most appropriate ad-provider for the current campaign. You need to set sequential in-row order to serve creatives based on their storage size
	/// </summary>
	public void LoadRewardedVideo()
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.LoadRewardedVideo();
		}
	}
			
	/// <summary>
	/// Trrigers to show rewarded-video ad if it's already cached, otherwise loads a rewarded-video ad and shows ad automatically once it's cached.
	/// </summary>
	public void ShowRewardedVideo()
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.ShowRewardedVideo();
		}
	}
			
	/// <summary>
	/// Enables/Disables auto caching for rewarded-videos. You need to set sequential in-row order to serve creatives based on their storage size.
	/// </summary>
	public void AutoCacheRewardedVideo(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.AutoCacheRewardedVideo(_state);
		}
	}
			
	/// <summary>
	/// Sets the auto caching limit for rewarded-videos in an app session. Auto caching will be disabled for current session once the limit is reached.
	/// </summary>
	/// <param name="_limit">It help to control the distribution of cached rewarded-videos in current session. By default it's 3 for established games and it's 10 for new games </param>
	public void RewardedVideoCacheLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.RewardedVideoCacheLimit(_limit);
		}
	}
	
	/// <summary>
	/// Sets a value for enabling / disabling the ability to close an ad before its completion. Default is false. 
	/// Might cause failure to show ad or no-fill if a closeable ad is currently not available in the cache
	/// This might get rejected by ad-networks in review process.
	/// </summary>
	/// <param name="_state">To make a video-ad closable or not. </param>
	public void SetCloseableVideo(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCloseableVideo(_state);
		}
	}
			
	/// <summary>
	/// Manually load a panel for most appropriate ad-provider for the current campaign.
	/// </summary>
	public void LoadPanel()
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.LoadPanel();
		}
	}
			
	/// <summary>
	/// Show a loaded panel. It will make an automatic panel.
	/// </summary>
	public void ShowPanel(bool _animated)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.ShowPanel(_animated);
		}
	}

	/// <summary>
	/// Hide a loaded panel.
	/// </summary>
	public void HidePanel(bool _animated)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.HidePanel(_animated);
		}
	}
			
	/// <summary>
	/// Enables/Disables auto caching for a panel. Panel will auto load new campaign on hide for banner only type. 
	/// Once current banner is hidden, it will reload a banner from current provider loading list or it will change the campaign provider for a new panel load.
	/// </summary>
	public void AutoCachePanel(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.AutoCachePanel(_state);
		}
	}
			
	/// <summary>
	/// Sets the auto caching limit for panel in an app session. Auto caching will be disabled for current session once the limit is reached.
	/// This will only work if you have enabled auto caching
	/// </summary>
	/// <param name="_limit">It help to control the ratio of banner switching in current session. By default it's 3 for established games and it's 10 for new games </param>
	public void PanelCacheLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.PanelCacheLimit(_limit);
		}
	}

	/// <summary>
	/// Sets the google-analytics ID, this is optional.
	/// You will get game level stats on tracking url provided in in-house ads with revenue and response metrics
	/// </summary>
	/// <param name="_id">Valid google analytics ID (WITHOUT 'UA-' PREFIX)</param>
	public void SetGoogleAnalyticsId(string _id)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetGoogleAnalyticsId(_id);
		}
	}
			
	/// <summary>
	/// Enables/Disables the campaign capping for an ad-provider. 
	/// If enabled, respective ad-network might not run for upcoming sessions of application till capping is reset.
	/// This is best suited for in-house broadcasting system which has their own method for managing their home traffic.
	/// </summary>
	public void SetCampaignCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCampaignCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the creative (advt. - material) level capping for an ad-provider. 
	/// If enabled each ad-network might not show respective creative to user if it's exceeding provided limit
	/// </summary>
	public void SetCreativeCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCreativeCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the game level capping for an ad-provider. 
	/// If enabled each ad-network might not show respective game to user if it's exceeding provided limit
	/// </summary>
	public void SetGameCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetGameCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the campaign in-row capping for an ad-provider. 
	/// If enabled, respective ad-network might not run for a while for current session.
	/// </summary>
	public void SetCampaignInRowCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCampaignInRowCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the creative (advt. - material) level in-row capping for an ad-provider. 
	/// If enabled, each ad-network might not show respective creative for a while for current session
	/// </summary>
	public void SetCreativeInRowCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCreativeInRowCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the game level in-row capping for an ad-provider. 
	/// If enabled, each ad-network might not show respective game for a while for current session
	/// </summary>
	public void SetGameInRowCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetGameInRowCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the campaign max-load capping for an ad-provider. 
	/// If enabled, respective ad-network will not load campaign after reaching max load count and on next session of application.
	/// This is best suited for in-house broadcasting system which has their own method for managing their home traffic.
	/// </summary>
	public void SetCampaignMaxLoadsCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCampaignMaxLoadsCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the creative (advt. - material) level max-load capping for an ad-provider. 
	/// If enabled, each ad-network will not allow creative to load after reaching max load count.
	/// </summary>
	public void SetCreativeMaxLoadsCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCreativeMaxLoadsCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables the game level max-load capping for an ad-provider. 
	/// If enabled, each ad-network will not allow game to load after reaching max load count.
	/// </summary>
	public void SetGameMaxLoadsCappingState(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetGameMaxLoadsCappingState(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables to ignore the campaign capping for all current and upcoming sessions separately for each adType. 
	/// If false, a campaign can be capped max-wise for a single adType and user will still see other campaigns of that ad-type without risk of capping
	/// </summary>
	public void SetCampaignsCappedByAdType(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCampaignsCappedByAdType(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables to ignore the creative-level capping for all current and upcoming sessions separately for each adType. 
	/// If false, a creative can be capped max-wise for a single adType and user will stil see other creatives for that ad-type without risk of capping
	/// </summary>
	public void SetCreativeCappedByAdType(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCreativeCappedByAdType(_state);
		}
	}
			
	/// <summary>
	/// Enables/Disables to ignore the game-level capping for all current and upcoming sessions separately for each adType. 
	/// If false, a game can be capped max-wise for a single adType and user will stil see other games for that ad-type without risk of capping
	/// </summary>
	public void SetGamesCappedByAdType(bool _state)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetGamesCappedByAdType(_state);
		}
	}
			
	/// <summary>
	/// Sets the continuous cap(in-row) count for ad-provider's campaign. After this count, ad provider will not show this campaign for this session.
	/// This is best suited for in-house broadcasting system which has their own method for managing their home traffic.
	/// </summary>
	/// <param name="_limit">Besr-practice is based on No(s) of ad-requests made for that provider</param>
	public void SetCampaignsInRowLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCampaignsInRowLimit(_limit);
		}
	}
			
	/// <summary>
	/// Sets the continuous cap (in-row) count for ad-provider's creative (advt - material). 
	/// After this count, respective creative needs to be on-cool mode till the completion of current session or it will eventually be blocked.
	/// </summary>
	/// <param name="_limit">Besr-practice is based on No(s) of ad-requests made for that provider</param>	
	public void SetCreativeInRowLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCreativeInRowLimit(_limit);
		}
	}
			

	/// <summary>
	/// Sets the continuous cap(in-row) count for ad-provider's game. 
	/// After this count, respective game needs to be on-cool mode till the completion of current session or it will eventually be blocked.
	/// </summary>
	/// <param name="_limit">Besr-practice is based on No(s) of ad-requests made for that provider</param>	
	public void SetGameInRowLimit(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetGameInRowLimit(_limit);
		}
	}
			
	/// <summary>
	/// Sets the maximum number of allowed loads for a campaign per app lifetime (new app or re-install).
	/// After this count we will not allow campaign to appear in ad-stack.This is best suited for in-house broadcasting system which has their own method for managing their home traffic.
	/// </summary>
	public void SetCappingPerCampaign(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCappingPerCampaign(_limit);
		}
	}		
			
	/// <summary>
	/// Sets the maximum number of allowed loads for a creative per app lifetime (new app or re-install).
	/// After this count we will not allow creative to appear in ad-stack. 
	/// </summary>
	public void SetCappingPerCreative(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCappingPerCreative(_limit);
		}
	}
			
	/// <summary>
	/// Sets the maximum number of allowed loads for a game per app lifetime (new app or re-install).
	/// After this count we will not allow game to appear in ad-stack. 
	/// </summary>
	public void SetCappingPerGame(Int32 _limit)
	{
		if(is_initialized && dorvaraAds != null)
		{
			dorvaraAds.SetCappingPerGame(_limit);
		}
	}
			
	/// <summary>
	/// Initializes the event callbacks to receive in CS via -> DorvaraAds.OnInterstitialLoaded += OnInterstitialLoaded;
	/// These callbacks will be called on interstitial events.
	/// Values passed to event callback:
	/// 	game_id: id of the game in current session
	/// 	campaign_id: id of current campaign
	/// 	ad_type: type of current ad
	/// 	ad_network: name of respective ad network
	/// 	creative_id: id of current creative
	/// 	status: Eg.(LOADED, OPENED, FAILED)
	/// 	reason: If failed, then reason for failure of that event
	/// 	pixelUrl: if status is OPENED, then confirmation pixel url for that opened event
	/// </summary>
	public void setEventCallbacks()
	{
		if(dorvaraAds != null)
		{
			dorvaraAds.setInterstitialEventCallbacks(OnInterstitialLoadedCallback, OnInterstitialOpenedCallback, OnInterstitialClickedCallback, OnInterstitialClosedCallback, OnInterstitialNoFillCallback, OnInterstitialErrorCallback);
			dorvaraAds.setInterstitialVideoEventCallbacks(OnInterstitialVideoLoadedCallback, OnInterstitialVideoOpenedCallback, OnInterstitialVideoClosedCallback, OnInterstitialVideoCompletedCallback, OnInterstitialVideoClickedCallback, OnInterstitialVideoNoFillCallback, OnInterstitialVideoErrorCallback);
			dorvaraAds.setRewardedVideoEventCallbacks(OnRewardedVideoLoadedCallback, OnRewardedVideoOpenedCallback, OnRewardedVideoClosedCallback, OnRewardedVideoCompletedCallback, OnRewardedVideoClickedCallback, OnRewardedVideoNoFillCallback, OnRewardedVideoErrorCallback);
			dorvaraAds.setPanelEventCallbacks(OnPanelLoadedCallback, OnPanelShowCallback, OnPanelClickCallback, OnPanelNoFillCallback, OnPanelErrorCallback);
		}
	}
}
