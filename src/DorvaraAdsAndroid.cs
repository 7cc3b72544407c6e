//Native-Bridge to Unity3D for Publishing Ads (interstitial, interstitial-video, rewarded-video & panel). 

public class DorvaraAdsAndroid : InterfaceNativeBridge
{
	/// <summary>
	/// Receives the name of the DorvaraAds GameObject. DorvaraAds makes this call from Awake or
	/// Init, and each of those calls setEventCallbacks right after and then sets the static
	/// is_initialized flag, so the call happens at most once per run.
	/// </summary>
	public void Init(string _obj_name)
	{
	}
	
	/// <summary>
	/// DorvaraAds forwards this only after Init has run, because every one of its setters checks
	/// is_initialized first. The delay passes through unchanged as milliseconds.
	/// </summary>
	public void AutoCacheDelayFailed(int _delay)
	{
	}
	
	public void AutoCacheDelayIdle(int _delay)
	{
	}
	
	public void AutoCacheDelaySuccess(int _delay)
	{
	}
	
	/// <summary>
	/// The Int32 from DorvaraAds.ConnectionSpeedLimit arrives with no range check on either side,
	/// so zero or negative limits reach this method as given.
	/// </summary>
	public void ConnectionSpeedLimit(int _limit)
	{
	}
	
	/// <summary>
	/// Reached through DorvaraAds.SetCloseableVideo, which, like the other setters, skips the call
	/// until Init has set is_initialized.
	/// </summary>
	public void SetCloseableVideo(bool _state)
	{
	}
	
	/// <summary>
	/// DorvaraAds guards SetDebugMode only with a null check on the bridge, not with
	/// is_initialized, so this method can run before Init.
	/// </summary>
	public void SetDebugMode(bool _state)
	{
	}
	
	public void LoadInterstitial()
	{
	}
	
	public void ShowInterstitial()
	{
	}
	
	public void AutoCacheInterstitial(bool _state)
	{
	}

	public void InterstitialCacheLimit(int _limit)
	{
	}

	public void LoadInterstitialVideo()
	{
	}

	public void ShowInterstitialVideo()
	{
	}

	public void AutoCacheInterstitialVideo(bool _state)
	{
	}

	public void InterstitialVideoCacheLimit(int _limit)
	{
	}
	
	/// <summary>
	/// The duration in seconds comes straight from DorvaraAds, including negative values such as
	/// the -1 its comment describes.
	/// </summary>
	public void InterstitialVideoDuration(int _duration)
	{
	}

	public void LoadRewardedVideo()
	{
	}

	public void ShowRewardedVideo()
	{
	}
	
	public void AutoCacheRewardedVideo(bool _state)
	{
	}

	public void RewardedVideoCacheLimit(int _limit)
	{
	}
	
	public void LoadPanel()
	{
	}
	
	/// <summary>
	/// The _animated flag is passed through unchanged from DorvaraAds.ShowPanel, and HidePanel
	/// below takes the same flag.
	/// </summary>
	public void ShowPanel(bool _animated)
	{
	}

	public void HidePanel(bool _animated)
	{
	}
	
	public void AutoCachePanel(bool _state)
	{
	}
	
	public void PanelCacheLimit(int _limit)
	{
	}
	
	/// <summary>
	/// The id string arrives exactly as DorvaraAds received it, with no null or format check on the
	/// way.
	/// </summary>
	public void SetGoogleAnalyticsId(string _id)
	{
	}
	
	public void SetCampaignCappingState(bool _state)
	{
	}
	public void SetCreativeCappingState(bool _state)
	{
	}
	
	public void SetGameCappingState(bool _state)
	{
	}
	
	public void SetCampaignInRowCappingState(bool _state)
	{
	}
	
	public void SetCreativeInRowCappingState(bool _state)
	{
	}
	
	public void SetGameInRowCappingState(bool _state)
	{
	}
	
	public void SetCampaignMaxLoadsCappingState(bool _state)
	{
	}
	
	public void SetCreativeMaxLoadsCappingState(bool _state)
	{
	}
	
	public void SetGameMaxLoadsCappingState(bool _state)
	{
	}
	
	public void SetCampaignsCappedByAdType(bool _state)
	{
	}
	
	public void SetCreativeCappedByAdType(bool _state)
	{
	}
	
	public void SetGamesCappedByAdType(bool _state)
	{
	}
	
	public void SetCampaignsInRowLimit(int _limit)
	{
	}
	
	public void SetCreativeInRowLimit(int _limit)
	{
	}
	
	public void SetGameInRowLimit(int _limit)
	{
	}
	
	public void SetCappingPerCampaign(int _limit)
	{
	}
	
	public void SetCappingPerCreative(int _limit)
	{
	}
	
	public void SetCappingPerGame(int _limit)
	{
	}

	public void setInterstitialEvents(string _object, string _interstitialLoadedMethodName, string _interstitialOpenedMethodName, string _interstitialClickedMethodName, string _interstitialClosedMethodName, string _interstitialNoFillMethodName, string _interstitialErrorMethodName)
	{
	}

	public void setInterstitialVideoEvents(string _object, string _interstitialVideoLoadedMethodName, string _interstitialVideoOpenedMethodName, string _interstitialVideoClosedMethodName, string _interstitialVideoCompletedMethodName, string _interstitialVideoClickedMethodName, string _interstitialVideoNoFillMethodName, string _interstitialVideoErrorMethodName)
	{
	}

	public void setRewardedVideoEvents(string _object, string _rewardedVideoLoadedMethodName, string _rewardedVideoOpenedMethodName, string _rewardedVideoClosedMethodName, string _rewardedVideoCompletedMethodName, string _rewardedVideoClickedMethodName, string _rewardedVideoNoFillMethodName, string _rewardedVideoErrorMethodName)
	{
	}

	public void setPanelEvents(string _object, string _panelLoaded, string _panelShow, string _panelClick, string _panelNoFill, string _panelError)
	{
	}

	/// <summary>
	/// Receives the six interstitial handlers of the DorvaraAds instance in the order loaded,
	/// opened, clicked, closed, no-fill, error. Each handler wraps its string message in a
	/// DorvaraAdsEvent and raises the matching static event only when that event has subscribers.
	/// </summary>
	public void setInterstitialEventCallbacks(EventCallbackDelegate _OnInterstitialLoadedCallback, EventCallbackDelegate _OnInterstitialOpenedCallback, EventCallbackDelegate _OnInterstitialClickedCallback, EventCallbackDelegate _OnInterstitialClosedCallback, EventCallbackDelegate _OnInterstitialNoFillCallback, EventCallbackDelegate _OnInterstitialErrorCallback)
	{
	}

	/// <summary>
	/// In the video lists the order differs from the interstitial one: closed comes before
	/// completed, and clicked follows completed. This matches the argument order in
	/// DorvaraAds.setEventCallbacks, so a swap on either side would route events to the wrong
	/// handler.
	/// </summary>
	public void setInterstitialVideoEventCallbacks(EventCallbackDelegate _OnInterstitialVideoLoadedCallback, EventCallbackDelegate _OnInterstitialVideoOpenedCallback, EventCallbackDelegate _OnInterstitialVideoClosedCallback, EventCallbackDelegate _OnInterstitialVideoCompletedCallback, EventCallbackDelegate _OnInterstitialVideoClickedCallback, EventCallbackDelegate _OnInterstitialVideoNoFillCallback, EventCallbackDelegate _OnInterstitialVideoErrorCallback)
	{
	}

	/// <summary>
	/// Takes the same seven-slot order as the interstitial-video list, but bound to the
	/// rewarded-video handlers.
	/// </summary>
	public void setRewardedVideoEventCallbacks(EventCallbackDelegate _OnRewardedVideoLoadedCallback, EventCallbackDelegate _OnRewardedVideoOpenedCallback, EventCallbackDelegate _OnRewardedVideoClosedCallback, EventCallbackDelegate _OnRewardedVideoCompletedCallback, EventCallbackDelegate _OnRewardedVideoClickedCallback, EventCallbackDelegate _OnRewardedVideoNoFillCallback, EventCallbackDelegate _OnRewardedVideoErrorCallback)
	{
	}

	/// <summary>
	/// Panels take five handlers, loaded, show, click, no-fill and error, with no closed or
	/// completed slot.
	/// </summary>
	public void setPanelEventCallbacks(EventCallbackDelegate _OnPanelLoadedCallback, EventCallbackDelegate _OnPanelShowCallback, EventCallbackDelegate _OnPanelClickCallback, EventCallbackDelegate _OnPanelNoFillCallback, EventCallbackDelegate _OnPanelErrorCallback)
	{
	}
}
