/*
 * Connects a Unity game to a native iOS ad library. Public methods pass settings and load, show
 * and hide requests to C functions linked into the app binary, and native events come back through
 * a single static handler. Init registers DelegateEventHandler with the native side. From then on,
 * native code calls it with an event name and a message, and the handler switches on the name to
 * call whichever static listener the game stored through the set...EventCallbacks methods. The
 * listeners are static, so every instance of the class shares one set. The native wrapper methods
 * act only when the player platform is iOS.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using AOT;

/// <summary>
/// Implements InterfaceNativeBridge, so game code can hold this iOS bridge through that interface
/// and reach the same methods by the same names.
/// </summary>
public class DorvaraAdsIOS : InterfaceNativeBridge {
    /// <summary>
    /// Event names that native code passes as the first argument of DelegateEventHandler. Each
    /// string must match the native side character for character, because the switch compares by
    /// value. A name that matches no case is dropped without any error or log.
    /// </summary>
    public const string INTERSTITIAL_LOADED = "INTERSTITIAL_LOADED";
    public const string INTERSTITIAL_OPENED = "INTERSTITIAL_OPENED";
    public const string INTERSTITIAL_CLICKED = "INTERSTITIAL_CLICKED";
    public const string INTERSTITIAL_CLOSED = "INTERSTITIAL_CLOSED";
    public const string INTERSTITIAL_NOFILL = "INTERSTITIAL_NOFILL";
    public const string INTERSTITIAL_ERROR = "INTERSTITIAL_ERROR";
    public const string INTERSTITIAL_VIDEO_LOADED = "INTERSTITIAL_VIDEO_LOADED";
    public const string INTERSTITIAL_VIDEO_OPENED = "INTERSTITIAL_VIDEO_OPENED";
    public const string INTERSTITIAL_VIDEO_CLOSED = "INTERSTITIAL_VIDEO_CLOSED";
    public const string INTERSTITIAL_VIDEO_COMPLETED = "INTERSTITIAL_VIDEO_COMPLETED";
    public const string INTERSTITIAL_VIDEO_CLICKED = "INTERSTITIAL_VIDEO_CLICKED";
    public const string INTERSTITIAL_VIDEO_NOFILL = "INTERSTITIAL_VIDEO_NOFILL";
    public const string INTERSTITIAL_VIDEO_ERROR = "INTERSTITIAL_VIDEO_ERROR";
    public const string REWARDED_VIDEO_LOADED = "REWARDED_VIDEO_LOADED";
    public const string REWARDED_VIDEO_OPENED = "REWARDED_VIDEO_OPENED";
    public const string REWARDED_VIDEO_CLOSED = "REWARDED_VIDEO_CLOSED";
    public const string REWARDED_VIDEO_COMPLETED = "REWARDED_VIDEO_COMPLETED";
    public const string REWARDED_VIDEO_CLICKED = "REWARDED_VIDEO_CLICKED";
    public const string REWARDED_VIDEO_NOFILL = "REWARDED_VIDEO_NOFILL";
    public const string REWARDED_VIDEO_ERROR = "REWARDED_VIDEO_ERROR";
    public const string PLAYABLE_LOADED = "PLAYABLE_LOADED";
    public const string PLAYABLE_NOFILL = "PLAYABLE_NOFILL";
    public const string PLAYABLE_ERROR = "PLAYABLE_ERROR";
    public const string PANEL_LOADED = "PANEL_LOADED";
    public const string PANEL_SHOW = "PANEL_SHOW";
    public const string PANEL_CLICK = "PANEL_CLICK";
    public const string PANEL_NOFILL = "PANEL_NOFILL";
    public const string PANEL_ERROR = "PANEL_ERROR";


/// <summary>
/// Listeners that DelegateEventHandler calls, one per event name. A null field means the event
/// still arrives but nothing happens. setInterstitialEventCallbacks assigns these six as a group
/// and replaces all of them at once.
/// </summary>
public static EventCallbackDelegate OnInterstitialLoadedCallback;
		public static EventCallbackDelegate OnInterstitialOpenedCallback;
		public static EventCallbackDelegate OnInterstitialClickedCallback;
		public static EventCallbackDelegate OnInterstitialClosedCallback;
		public static EventCallbackDelegate OnInterstitialNoFillCallback;
		public static EventCallbackDelegate OnInterstitialErrorCallback;
		/// <summary>
		/// Interstitial-video listeners, filled as a group by setInterstitialVideoEventCallbacks
		/// and read when the matching INTERSTITIAL_VIDEO_* event arrives.
		/// </summary>
		private static EventCallbackDelegate OnInterstitialVideoLoadedCallback;
		private static EventCallbackDelegate OnInterstitialVideoOpenedCallback;
		private static EventCallbackDelegate OnInterstitialVideoClosedCallback;
		private static EventCallbackDelegate OnInterstitialVideoCompletedCallback;
		private static EventCallbackDelegate OnInterstitialVideoClickedCallback;
		private static EventCallbackDelegate OnInterstitialVideoNoFillCallback;
		private static EventCallbackDelegate OnInterstitialVideoErrorCallback;
		/// <summary>
		/// Rewarded-video listeners, filled as a group by setRewardedVideoEventCallbacks and read
		/// when the matching REWARDED_VIDEO_* event arrives.
		/// </summary>
		private static EventCallbackDelegate OnRewardedVideoLoadedCallback;
		private static EventCallbackDelegate OnRewardedVideoOpenedCallback;
		private static EventCallbackDelegate OnRewardedVideoClosedCallback;
		private static EventCallbackDelegate OnRewardedVideoCompletedCallback;
		private static EventCallbackDelegate OnRewardedVideoClickedCallback;
		private static EventCallbackDelegate OnRewardedVideoNoFillCallback;
		private static EventCallbackDelegate OnRewardedVideoErrorCallback;
		/// <summary>
		/// Panel listeners, filled as a group by setPanelEventCallbacks and read when the matching
		/// PANEL_* event arrives.
		/// </summary>
		private static EventCallbackDelegate OnPanelLoadedCallback;
		private static EventCallbackDelegate OnPanelShowCallback;
		private static EventCallbackDelegate OnPanelClickCallback;
		private static EventCallbackDelegate OnPanelNoFillCallback;
		private static EventCallbackDelegate OnPanelErrorCallback;
    /// <summary>
    /// "__Internal" tells P/Invoke to resolve these functions from the app binary itself, which is
    /// how iOS builds reach native code that is statically linked into the player. Where no such
    /// symbol exists, a call throws EntryPointNotFoundException, so each public wrapper checks the
    /// platform before calling.
    /// </summary>
    [DllImport("__Internal")] private static extern void AdolfUnityInit();

    /// <summary>
    /// Three delay settings passed through as raw ints. This class applies no range check or unit
    /// conversion, so the native side alone decides what the numbers mean.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnityAutoCacheDelayFailed(int _delay);
    [DllImport ("__Internal")] private static extern void AdolfUnityAutoCacheDelayIdle(int _delay);
    [DllImport ("__Internal")] private static extern void AdolfUnityAutoCacheDelaySuccess(int _delay);

    /// <summary>
    /// A connection speed limit and a debug flag, both forwarded unchanged.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnityConnectionSpeedLimit(int _limit);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetDebugMode(bool _state);

    /// <summary>
    /// Interstitial controls: separate load and show calls, an automatic-caching switch, and a
    /// cache size limit.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnityLoadInterstitial();
    [DllImport ("__Internal")] private static extern void AdolfUnityShowInterstitial();
    [DllImport ("__Internal")] private static extern void AdolfUnityAutoCacheInterstitial(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnityInterstitialCacheLimit(int _limit);

    /// <summary>
    /// Interstitial-video controls. These mirror the interstitial set and add a duration value.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnityLoadInterstitialVideo();
    [DllImport ("__Internal")] private static extern void AdolfUnityShowInterstitialVideo();
    [DllImport ("__Internal")] private static extern void AdolfUnityAutoCacheInterstitialVideo(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnityInterstitialVideoCacheLimit(int _limit);
    [DllImport ("__Internal")] private static extern void AdolfUnityInterstitialVideoDuration(int _duration);

    /// <summary>
    /// Rewarded-video controls with the same load, show, auto-cache and limit shape as the
    /// interstitial groups.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnityLoadRewardedVideo();
    [DllImport ("__Internal")] private static extern void AdolfUnityShowRewardedVideo();
    [DllImport ("__Internal")] private static extern void AdolfUnityAutoCacheRewardedVideo(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnityRewardedVideoCacheLimit(int _limit);
    /// <summary>
    /// A single flag passed unchanged. It sits with the rewarded-video entry points, although its
    /// name does not mention an ad type.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCloseableVideo(bool _state);

    /// <summary>
    /// Panel controls. Unlike the other ad types, a panel has a hide call, and show and hide each
    /// take an animation flag.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnityLoadPanel();
    [DllImport ("__Internal")] private static extern void AdolfUnityShowPanel(bool _animated);
    [DllImport ("__Internal")] private static extern void AdolfUnityHidePanel(bool _animated);
    [DllImport ("__Internal")] private static extern void AdolfUnityAutoCachePanel(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnityPanelCacheLimit(int _limit);



    /// <summary>
    /// The id is marshalled as a C string under the default P/Invoke rules, and a null id reaches
    /// native code as a null pointer.
    /// </summary>
    [DllImport("__Internal")] private static extern void AdolfUnitySetGoogleAnalyticsId(string _id);

    /// <summary>
    /// Capping switches come in three scopes (campaign, creative, game) and four kinds (plain,
    /// in-row, max-loads, by-ad-type). Each pair of scope and kind is its own native flag, so each
    /// one is set independently.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCampaignCappingState(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCreativeCappingState(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetGameCappingState(bool _state);

    [DllImport ("__Internal")] private static extern void AdolfUnitySetCampaignInRowCappingState(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCreativeInRowCappingState(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetGameInRowCappingState(bool _state);

    [DllImport ("__Internal")] private static extern void AdolfUnitySetCampaignMaxLoadsCappingState(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCreativeMaxLoadsCappingState(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetGameMaxLoadsCappingState(bool _state);

    [DllImport ("__Internal")] private static extern void AdolfUnitySetCampaignsCappedByAdType(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCreativeCappedByAdType(bool _state);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetGamesCappedByAdType(bool _state);

    /// <summary>
    /// Numeric capping limits, per scope, for in-row runs and for each capping scope overall. They
    /// are passed as raw ints with no validation here.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCampaignsInRowLimit(int _limit);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCreativeInRowLimit(int _limit);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetGameInRowLimit(int _limit);

    [DllImport ("__Internal")] private static extern void AdolfUnitySetCappingPerCampaign(int _limit);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCappingPerCreative(int _limit);
    [DllImport ("__Internal")] private static extern void AdolfUnitySetCappingPerGame(int _limit);

    /// <summary>
    /// Gives native code a function pointer to a managed method. The native caller must use the
    /// same two-string layout as DelegateMessage, or the arguments will be misread.
    /// </summary>
    [DllImport ("__Internal")] private static extern void AdolfUnitySetDelegate(DelegateMessage callback);

    /// <summary>
    /// MonoPInvokeCallback lets this static method serve as a reverse P/Invoke target under
    /// ahead-of-time compilation, which iOS builds use. Without the attribute, native code cannot
    /// call back into the handler on device.
    /// </summary>
    [MonoPInvokeCallback(typeof(DelegateMessage))]
    private static  void DelegateEventHandler(string _level, string _message) {
        // Routes by event name. _level holds one of the constants above, and _message is passed
        // unchanged to the matching listener. Names with no case fall out of the switch and are
        // ignored. For example, when native code calls with INTERSTITIAL_CLOSED, only that case
        // runs, and it passes the message to OnInterstitialClosedCallback if one is set.
        switch (_level) {
            case INTERSTITIAL_LOADED:
                // The null check lets games register only the listeners they care about. Without
                // it, an event with no listener would throw NullReferenceException inside a
                // callback that native code started.
                if(OnInterstitialLoadedCallback != null){
                    OnInterstitialLoadedCallback(_message);
                }
            break;
            
            case INTERSTITIAL_OPENED:
                if(OnInterstitialOpenedCallback != null){
                    OnInterstitialOpenedCallback(_message);
                }
            break;
            
            case INTERSTITIAL_CLOSED:
                    if(OnInterstitialClosedCallback != null){
                        OnInterstitialClosedCallback(_message);
                }
            break;

            case INTERSTITIAL_CLICKED:
                if(OnInterstitialClickedCallback != null){
                    OnInterstitialClickedCallback(_message);
                }
            break;

            case INTERSTITIAL_NOFILL:
                if(OnInterstitialNoFillCallback != null) {
                    OnInterstitialNoFillCallback(_message);
                }
            break;

            case INTERSTITIAL_ERROR:
                if(OnInterstitialErrorCallback != null){
                    OnInterstitialErrorCallback(_message);
                }
            break;
            
            // Interstitial-video events include COMPLETED as a separate event from CLOSED, which
            // the plain interstitial set does not have.
            case INTERSTITIAL_VIDEO_LOADED:
                    if(OnInterstitialVideoLoadedCallback != null){
                        OnInterstitialVideoLoadedCallback(_message);
                }
            break;	
            
            case INTERSTITIAL_VIDEO_OPENED:
                if(OnInterstitialVideoOpenedCallback != null){
                    OnInterstitialVideoOpenedCallback(_message);
                }
            break;	
            
            case INTERSTITIAL_VIDEO_CLOSED:
                if(OnInterstitialVideoClosedCallback != null){
                    OnInterstitialVideoClosedCallback(_message);
                }
            break;	

            case INTERSTITIAL_VIDEO_COMPLETED:
                if(OnInterstitialVideoCompletedCallback != null){
                    OnInterstitialVideoCompletedCallback(_message);
                }
            break;

            case INTERSTITIAL_VIDEO_CLICKED:
                if(OnInterstitialVideoClickedCallback != null){
                    OnInterstitialVideoClickedCallback(_message);
                }
            break;

            case INTERSTITIAL_VIDEO_NOFILL:
                if(OnInterstitialVideoNoFillCallback != null){
                    OnInterstitialVideoNoFillCallback(_message);
                }
            break;

            case INTERSTITIAL_VIDEO_ERROR:
                if(OnInterstitialVideoErrorCallback != null){
                    OnInterstitialVideoErrorCallback(_message);
                    
                }
            break;

            // For rewarded video, COMPLETED and CLOSED are separate events with separate
            // listeners, so code waiting on one is not told about the other.
            case REWARDED_VIDEO_LOADED:
                if(OnRewardedVideoLoadedCallback != null){
                    OnRewardedVideoLoadedCallback(_message);
                }
            break;

            case REWARDED_VIDEO_OPENED:
                if(OnRewardedVideoOpenedCallback != null){
                    OnRewardedVideoOpenedCallback(_message);
                }
            break;

            case REWARDED_VIDEO_CLOSED:
                if(OnRewardedVideoClosedCallback != null){
                    OnRewardedVideoClosedCallback(_message);
                }
            break;

            case REWARDED_VIDEO_COMPLETED:
                if(OnRewardedVideoCompletedCallback != null){
                    OnRewardedVideoCompletedCallback(_message);
                }
            break;

            case REWARDED_VIDEO_CLICKED:
                if(OnRewardedVideoClickedCallback != null){
                    OnRewardedVideoClickedCallback(_message);
                }
            break;

            case REWARDED_VIDEO_NOFILL:
                if(OnRewardedVideoNoFillCallback != null){
                    OnRewardedVideoNoFillCallback(_message);
                }
            break;

            case REWARDED_VIDEO_ERROR:
                if(OnRewardedVideoErrorCallback != null){
                    OnRewardedVideoErrorCallback(_message);
                }
            break;

            // Panel events use the names SHOW and CLICK, not OPENED and CLICKED, so they match the
            // PANEL_* constants rather than the interstitial ones.
            case PANEL_LOADED:
                if(OnPanelLoadedCallback != null){
                    OnPanelLoadedCallback(_message);
                }
            break;

            case PANEL_SHOW:
                if(OnPanelShowCallback != null){
                    OnPanelShowCallback(_message);
                }
            break;

            case PANEL_CLICK:
                if(OnPanelClickCallback != null){
                    OnPanelClickCallback(_message);
                }
            break;

            case PANEL_NOFILL:
                if(OnPanelNoFillCallback != null){
                    OnPanelNoFillCallback(_message);
                }
            break;

            case PANEL_ERROR:
                if(OnPanelErrorCallback != null){
                    OnPanelErrorCallback(_message);
                }
            break;
        }
    }


    /// <summary>
    /// Must run before any native event can reach the listeners, because this is where
    /// DelegateEventHandler is registered. Listeners may be set before or after Init, since the
    /// handler reads the static fields at the moment each event arrives.
    /// </summary>
    public void Init (string _obj_name) {
        // On any other platform the whole call does nothing, so no events are delivered in the
        // editor or on other targets.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
		    AdolfUnityInit ( );

            // The handler is registered only after AdolfUnityInit has returned. Because it is a
            // static method, the delegate passed here is not tied to this instance.
            AdolfUnitySetDelegate(DelegateEventHandler);
            
            
        }
	}

    /// <summary>
    /// Like each native wrapper below, this passes its argument unchanged only when running on iOS
    /// and otherwise returns with no effect. None of the wrappers returns a value or reports errors
    /// to the caller.
    /// </summary>
    public void AutoCacheDelayFailed (int _delay) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityAutoCacheDelayFailed (_delay);
		}
	}	

    public void AutoCacheDelayIdle (int _delay) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityAutoCacheDelayIdle (_delay);
		}
	}	

    public void AutoCacheDelaySuccess (int _delay) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityAutoCacheDelaySuccess (_delay);
		}
	}	
	

    /// <summary>
    /// The limit goes to native code as given. Zero or negative values are not filtered here.
    /// </summary>
    public void ConnectionSpeedLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityConnectionSpeedLimit (_limit);
		}
	}
	
    public void SetDebugMode (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetDebugMode (_state);
		}
	}


    /// <summary>
    /// Load and show are separate calls. Show is forwarded whether or not an INTERSTITIAL_LOADED
    /// event has arrived, so it is up to the caller to wait for that event first if needed.
    /// </summary>
    public void LoadInterstitial () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityLoadInterstitial ();
		}
	}

    public void ShowInterstitial () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityShowInterstitial ();
		}
	}

    /// <summary>
    /// Turns native automatic caching of interstitials on or off. It is independent of explicit
    /// LoadInterstitial calls, which stay available either way.
    /// </summary>
    public void AutoCacheInterstitial (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityAutoCacheInterstitial (_state);
		}
	}

    /// <summary>
    /// The cache limit goes to native code as an unchecked int.
    /// </summary>
    public void InterstitialCacheLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityInterstitialCacheLimit (_limit);
		}
	}	




    /// <summary>
    /// The interstitial-video load and show pair works like the interstitial one. Results come back
    /// as INTERSTITIAL_VIDEO_* events rather than return values.
    /// </summary>
    public void LoadInterstitialVideo () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityLoadInterstitialVideo ();
		}
	}

    public void ShowInterstitialVideo () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityShowInterstitialVideo ();
		}
	}

    /// <summary>
    /// Auto-cache flag and cache limit for interstitial video, passed unchanged.
    /// </summary>
    public void AutoCacheInterstitialVideo (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityAutoCacheInterstitialVideo (_state);
		}
	}

    public void InterstitialVideoCacheLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityInterstitialVideoCacheLimit (_limit);
		}
	}	

    /// <summary>
    /// The duration is passed as a raw int. This class does not define its unit or range.
    /// </summary>
    public void InterstitialVideoDuration (int _duration) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityInterstitialVideoDuration (_duration);
		}
	}



    /// <summary>
    /// The rewarded-video load and show pair. Whether a show succeeded is known only from the
    /// REWARDED_VIDEO_* events that follow.
    /// </summary>
    public void LoadRewardedVideo () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityLoadRewardedVideo ();
		}
	}

    public void ShowRewardedVideo () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityShowRewardedVideo ();
		}
	}

    /// <summary>
    /// Auto-cache flag and cache limit for rewarded video, passed unchanged.
    /// </summary>
    public void AutoCacheRewardedVideo (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityAutoCacheRewardedVideo (_state);
		}
	}

    public void RewardedVideoCacheLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityRewardedVideoCacheLimit (_limit);
		}
	}	

    /// <summary>
    /// Sets the closeable flag through its own native entry point, separate from the per-type
    /// settings above.
    /// </summary>
    public void SetCloseableVideo (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCloseableVideo (_state);
		}
	}	


    /// <summary>
    /// Requests a panel load. The outcome arrives as PANEL_LOADED, PANEL_NOFILL or PANEL_ERROR.
    /// </summary>
    public void LoadPanel () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityLoadPanel ();
		}
	}

    /// <summary>
    /// _animated is forwarded as given. ShowPanel and HidePanel each take their own flag, so a
    /// panel can be shown with animation and hidden without it.
    /// </summary>
    public void ShowPanel (bool _animated) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityShowPanel (_animated);
		}
	}


    public void HidePanel (bool _animated) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityHidePanel (_animated);
		}
	}	

    /// <summary>
    /// Auto-cache flag and cache limit for panels, passed unchanged.
    /// </summary>
    public void AutoCachePanel (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityAutoCachePanel (_state);
		}
	}


    public void PanelCacheLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnityPanelCacheLimit (_limit);
		}
	}	

    /// <summary>
    /// Forwards the analytics id string to native code on iOS only.
    /// </summary>
    public void SetGoogleAnalyticsId (string _id) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetGoogleAnalyticsId (_id);
		}
	}
	
	




    /// <summary>
    /// Plain capping switches, one per scope, each forwarded as a separate native flag.
    /// </summary>
    public void SetCampaignCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCampaignCappingState (_state);
		}
	}

    public void SetCreativeCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCreativeCappingState (_state);
		}
	}

    public void SetGameCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetGameCappingState (_state);
		}
	}



    /// <summary>
    /// In-row capping switches, one per scope. The matching counts are set through the
    /// Set...InRowLimit methods further down.
    /// </summary>
    public void SetCampaignInRowCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCampaignInRowCappingState (_state);
		}
	}

    public void SetCreativeInRowCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCreativeInRowCappingState (_state);
		}
	}

    public void SetGameInRowCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetGameInRowCappingState (_state);
		}
	}



    /// <summary>
    /// Max-loads capping switches, one per scope, forwarded unchanged.
    /// </summary>
    public void SetCampaignMaxLoadsCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCampaignMaxLoadsCappingState (_state);
		}
	}

    public void SetCreativeMaxLoadsCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCreativeMaxLoadsCappingState (_state);
		}
	}

    public void SetGameMaxLoadsCappingState (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetGameMaxLoadsCappingState (_state);
		}
	}





    /// <summary>
    /// By-ad-type capping switches, one per scope, forwarded unchanged.
    /// </summary>
    public void SetCampaignsCappedByAdType (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCampaignsCappedByAdType (_state);
		}
	}

    public void SetCreativeCappedByAdType (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCreativeCappedByAdType (_state);
		}
	}

    public void SetGamesCappedByAdType (bool _state) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetGamesCappedByAdType (_state);
		}
	}




    /// <summary>
    /// In-row limits, one per scope, passed as raw ints with no bounds check.
    /// </summary>
    public void SetCampaignsInRowLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCampaignsInRowLimit (_limit);
		}
	}

    public void SetCreativeInRowLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCreativeInRowLimit (_limit);
		}
	}

    public void SetGameInRowLimit (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetGameInRowLimit (_limit);
		}
	}




    /// <summary>
    /// Per-scope capping counts, passed as raw ints with no bounds check.
    /// </summary>
    public void SetCappingPerCampaign (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCappingPerCampaign (_limit);
		}
	}

    public void SetCappingPerCreative (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCappingPerCreative (_limit);
		}
	}

    public void SetCappingPerGame (int _limit) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			AdolfUnitySetCappingPerGame (_limit);
		}
	}






	
    public void setInterstitialEvents (	string _object,
										string _interstitialLoadedMethodName,
										string _interstitialOpenedMethodName,
										string _interstitialClickedMethodName,
										string _interstitialClosedMethodName,
										string _interstitialNoFillMethodName,
										string _interstitialErrorMethodName) {
	
	}




	public void setInterstitialVideoEvents (string _object,
											string _interstitialVideoLoadedMethodName,
											string _interstitialVideoOpenedMethodName,
											string _interstitialVideoClosedMethodName,
											string _interstitialVideoCompletedMethodName,
											string _interstitialVideoClickedMethodName,
											string _interstitialVideoNoFillMethodName,
											string _interstitialVideoErrorMethodName) {
	
	}




	public void setRewardedVideoEvents (string _object,
										string _rewardedVideoLoadedMethodName,
										string _rewardedVideoOpenedMethodName,
										string _rewardedVideoClosedMethodName,
										string _rewardedVideoCompletedMethodName,
										string _rewardedVideoClickedMethodName,
										string _rewardedVideoNoFillMethodName,
										string _rewardedVideoErrorMethodName) {
	
	}




	public void setPanelEvents (string _object,
								string _panelLoaded,
								string _panelShow,
								string _panelClick,
								string _panelNoFill,
								string _panelError) {
	
	}

	/// <summary>
	/// Replaces all six interstitial listeners in one call. A null argument clears that listener,
	/// so a caller that wants to change only one must pass the others again. Because the fields are
	/// static, the new set applies to every instance of this bridge and to events already on their
	/// way.
	/// </summary>
	public void setInterstitialEventCallbacks (	EventCallbackDelegate _OnInterstitialLoadedCallback,
												EventCallbackDelegate _OnInterstitialOpenedCallback,
												EventCallbackDelegate _OnInterstitialClickedCallback,
												EventCallbackDelegate _OnInterstitialClosedCallback,
												EventCallbackDelegate _OnInterstitialNoFillCallback,
												EventCallbackDelegate _OnInterstitialErrorCallback) {
		OnInterstitialLoadedCallback = _OnInterstitialLoadedCallback;
		OnInterstitialOpenedCallback = _OnInterstitialOpenedCallback;
		OnInterstitialClickedCallback = _OnInterstitialClickedCallback;
		OnInterstitialClosedCallback = _OnInterstitialClosedCallback;
		OnInterstitialNoFillCallback = _OnInterstitialNoFillCallback;
		OnInterstitialErrorCallback = _OnInterstitialErrorCallback;
	}



	/// <summary>
	/// Replaces all seven interstitial-video listeners together. The rules are the same as for the
	/// interstitial setter: a null argument clears a listener, and the static fields are shared by
	/// every instance.
	/// </summary>
	public void setInterstitialVideoEventCallbacks (	EventCallbackDelegate _OnInterstitialVideoLoadedCallback,
														EventCallbackDelegate _OnInterstitialVideoOpenedCallback,
														EventCallbackDelegate _OnInterstitialVideoClosedCallback,
														EventCallbackDelegate _OnInterstitialVideoCompletedCallback,
														EventCallbackDelegate _OnInterstitialVideoClickedCallback,
														EventCallbackDelegate _OnInterstitialVideoNoFillCallback,
														EventCallbackDelegate _OnInterstitialVideoErrorCallback) {
		OnInterstitialVideoLoadedCallback = _OnInterstitialVideoLoadedCallback;
		OnInterstitialVideoOpenedCallback = _OnInterstitialVideoOpenedCallback;
		OnInterstitialVideoClosedCallback = _OnInterstitialVideoClosedCallback;
		OnInterstitialVideoCompletedCallback = _OnInterstitialVideoCompletedCallback;
		OnInterstitialVideoClickedCallback = _OnInterstitialVideoClickedCallback;
		OnInterstitialVideoNoFillCallback = _OnInterstitialVideoNoFillCallback;
		OnInterstitialVideoErrorCallback = _OnInterstitialVideoErrorCallback;
	}




	/// <summary>
	/// Replaces all seven rewarded-video listeners together. For example, passing a listener only
	/// as the completed argument and null for the rest leaves REWARDED_VIDEO_COMPLETED as the only
	/// rewarded event that reaches game code.
	/// </summary>
	public void setRewardedVideoEventCallbacks (	EventCallbackDelegate _OnRewardedVideoLoadedCallback,
													EventCallbackDelegate _OnRewardedVideoOpenedCallback,
													EventCallbackDelegate _OnRewardedVideoClosedCallback,
													EventCallbackDelegate _OnRewardedVideoCompletedCallback,
													EventCallbackDelegate _OnRewardedVideoClickedCallback,
													EventCallbackDelegate _OnRewardedVideoNoFillCallback,
													EventCallbackDelegate _OnRewardedVideoErrorCallback ) {
		OnRewardedVideoLoadedCallback = _OnRewardedVideoLoadedCallback;
		OnRewardedVideoOpenedCallback = _OnRewardedVideoOpenedCallback;
		OnRewardedVideoClosedCallback = _OnRewardedVideoClosedCallback;
		OnRewardedVideoCompletedCallback = _OnRewardedVideoCompletedCallback;
		OnRewardedVideoClickedCallback = _OnRewardedVideoClickedCallback;
		OnRewardedVideoNoFillCallback = _OnRewardedVideoNoFillCallback;
		OnRewardedVideoErrorCallback = _OnRewardedVideoErrorCallback;
	}




	/// <summary>
	/// Replaces all five panel listeners together, with the same rule that a null argument clears a
	/// listener.
	/// </summary>
	public void setPanelEventCallbacks (	EventCallbackDelegate _OnPanelLoadedCallback,
											EventCallbackDelegate _OnPanelShowCallback,
											EventCallbackDelegate _OnPanelClickCallback,
											EventCallbackDelegate _OnPanelNoFillCallback,
											EventCallbackDelegate _OnPanelErrorCallback ) {
		OnPanelLoadedCallback = _OnPanelLoadedCallback;
		OnPanelShowCallback = _OnPanelShowCallback;
		OnPanelClickCallback = _OnPanelClickCallback;
		OnPanelNoFillCallback = _OnPanelNoFillCallback;
		OnPanelErrorCallback = _OnPanelErrorCallback;
	}

    /// <summary>
    /// Signature of the native-to-managed callback: the event name first, then the message. It must
    /// match the C function pointer type that native code uses when it calls the registered
    /// handler.
    /// </summary>
    private delegate void DelegateMessage(string _level, string _message);

}
