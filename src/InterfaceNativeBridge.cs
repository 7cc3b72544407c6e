/// <summary>
/// Defines the contract a platform ad bridge fulfils. The bridge is set up with an object name, has
/// its caching and capping tuned, and loads and shows four ad kinds: interstitial, interstitial
/// video, rewarded video and panel. It reports their events either to named methods on an object or
/// to EventCallbackDelegate handlers that each receive one string message.
/// </summary>
public delegate void EventCallbackDelegate(string _message);

/// <summary>
/// Internal, so only code in the same assembly can implement or call it.
/// </summary>
internal interface InterfaceNativeBridge
{
	void Init(string _obj_name);

	void AutoCacheDelayFailed(int _delay);

	void AutoCacheDelayIdle(int _delay);

	void AutoCacheDelaySuccess(int _delay);

	void ConnectionSpeedLimit(int _limit);

	void SetDebugMode(bool _state);

	/// <summary>
	/// Each ad kind follows the same pattern of a Load call, a Show call, an auto-cache switch and
	/// a cache limit.
	/// </summary>
	void LoadInterstitial();

	void ShowInterstitial();

	void AutoCacheInterstitial(bool _state);

	void InterstitialCacheLimit(int _limit);

	void LoadInterstitialVideo();

	void ShowInterstitialVideo();

	void AutoCacheInterstitialVideo(bool _state);

	void InterstitialVideoCacheLimit(int _limit);

	void InterstitialVideoDuration(int _duration);

	void LoadRewardedVideo();

	void ShowRewardedVideo();

	void AutoCacheRewardedVideo(bool _state);

	void RewardedVideoCacheLimit(int _limit);

	void SetCloseableVideo(bool _state);

	void LoadPanel();

	/// <summary>
	/// Panel is the only kind shown and hidden with an animation flag, and it has no closed or
	/// completed event.
	/// </summary>
	void ShowPanel(bool _animated);

	void HidePanel(bool _animated);

	void AutoCachePanel(bool _state);

	void PanelCacheLimit(int _limit);

	void SetGoogleAnalyticsId(string _id);

	/// <summary>
	/// The capping switches cover three scopes, campaign, creative and game, each with total,
	/// in-row, max-loads and per-ad-type variants; the int setters below give the matching limits.
	/// </summary>
	void SetCampaignCappingState(bool _state);

	void SetCreativeCappingState(bool _state);

	void SetGameCappingState(bool _state);

	void SetCampaignInRowCappingState(bool _state);

	void SetCreativeInRowCappingState(bool _state);

	void SetGameInRowCappingState(bool _state);

	void SetCampaignMaxLoadsCappingState(bool _state);

	void SetCreativeMaxLoadsCappingState(bool _state);

	void SetGameMaxLoadsCappingState(bool _state);

	void SetCampaignsCappedByAdType(bool _state);

	void SetCreativeCappedByAdType(bool _state);

	void SetGamesCappedByAdType(bool _state);

	void SetCampaignsInRowLimit(int _limit);

	void SetCreativeInRowLimit(int _limit);

	void SetGameInRowLimit(int _limit);

	void SetCappingPerCampaign(int _limit);

	void SetCappingPerCreative(int _limit);

	void SetCappingPerGame(int _limit);

	/// <summary>
	/// String route: _object names the receiver, and each later argument names the method for one
	/// event, matched by position; interstitials list clicked before closed and have no completed
	/// event.
	/// </summary>
	void setInterstitialEvents(string _object, string _interstitialLoadedMethodName, string _interstitialOpenedMethodName, string _interstitialClickedMethodName, string _interstitialClosedMethodName, string _interstitialNoFillMethodName, string _interstitialErrorMethodName);

	/// <summary>
	/// Video kinds list closed, then completed, then clicked, which differs from the interstitial
	/// order, so arguments must follow each signature.
	/// </summary>
	void setInterstitialVideoEvents(string _object, string _interstitialVideoLoadedMethodName, string _interstitialVideoOpenedMethodName, string _interstitialVideoClosedMethodName, string _interstitialVideoCompletedMethodName, string _interstitialVideoClickedMethodName, string _interstitialVideoNoFillMethodName, string _interstitialVideoErrorMethodName);

	void setRewardedVideoEvents(string _object, string _rewardedVideoLoadedMethodName, string _rewardedVideoOpenedMethodName, string _rewardedVideoClosedMethodName, string _rewardedVideoCompletedMethodName, string _rewardedVideoClickedMethodName, string _rewardedVideoNoFillMethodName, string _rewardedVideoErrorMethodName);

	void setPanelEvents(string _object, string _panelLoaded, string _panelShow, string _panelClick, string _panelNoFill, string _panelError);

	/// <summary>
	/// Delegate route for the same events, in the same positional order as the matching set*Events
	/// method.
	/// </summary>
	void setInterstitialEventCallbacks(EventCallbackDelegate _OnInterstitialLoadedCallback, EventCallbackDelegate _OnInterstitialOpenedCallback, EventCallbackDelegate _OnInterstitialClickedCallback, EventCallbackDelegate _OnInterstitialClosedCallback, EventCallbackDelegate _OnInterstitialNoFillCallback, EventCallbackDelegate _OnInterstitialErrorCallback);

	void setInterstitialVideoEventCallbacks(EventCallbackDelegate _OnInterstitialVideoLoadedCallback, EventCallbackDelegate _OnInterstitialVideoOpenedCallback, EventCallbackDelegate _OnInterstitialVideoClosedCallback, EventCallbackDelegate _OnInterstitialVideoCompletedCallback, EventCallbackDelegate _OnInterstitialVideoClickedCallback, EventCallbackDelegate _OnInterstitialVideoNoFillCallback, EventCallbackDelegate _OnInterstitialVideoErrorCallback);

	void setRewardedVideoEventCallbacks(EventCallbackDelegate _OnRewardedVideoLoadedCallback, EventCallbackDelegate _OnRewardedVideoOpenedCallback, EventCallbackDelegate _OnRewardedVideoClosedCallback, EventCallbackDelegate _OnRewardedVideoCompletedCallback, EventCallbackDelegate _OnRewardedVideoClickedCallback, EventCallbackDelegate _OnRewardedVideoNoFillCallback, EventCallbackDelegate _OnRewardedVideoErrorCallback);

	void setPanelEventCallbacks(EventCallbackDelegate _OnPanelLoadedCallback, EventCallbackDelegate _OnPanelShowCallback, EventCallbackDelegate _OnPanelClickCallback, EventCallbackDelegate _OnPanelNoFillCallback, EventCallbackDelegate _OnPanelErrorCallback);
}
