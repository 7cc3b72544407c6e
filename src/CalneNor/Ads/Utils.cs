/*
 * Holds string constants for the ad event callbacks: one object name, a callback method name for
 * each ad event, and two class names for the Android side. The callback names are grouped like the
 * DorvaraAdsEvent identifiers and follow the same order within each group, spelling NOFILL as
 * NO_FILL. Only plain interstitials and panels have no COMPLETED entry.
 */
using UnityEngine;

namespace CalneNor.Ads
{
	internal class Utils
	{
		/// <summary>
		/// The values are matched by their exact text, so a change in spelling breaks the link with
		/// whatever looks them up, even though the code still compiles.
		/// </summary>
		internal const string DORVARA_ADS_OBJECT_NAME = "DorvaraAdsEvents";
	
		// Interstitial Events
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_LOADED = "OnInterstitialLoadedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_OPENED = "OnInterstitialOpenedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_CLICKED = "OnInterstitialClickedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_CLOSED = "OnInterstitialClosedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_NO_FILL = "OnInterstitialNoFillCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_ERROR = "OnInterstitialErrorCallback";
		
		// Interstitial Video  Events (separate callback methods to track if it was a video interstitial or only image)
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_VIDEO_LOADED = "OnInterstitialVideoLoadedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_VIDEO_OPENED = "OnInterstitialVideoOpenedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_VIDEO_CLOSED = "OnInterstitialVideoClosedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_VIDEO_COMPLETED = "OnInterstitialVideoCompletedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_VIDEO_CLICKED = "OnInterstitialVideoClickedCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_VIDEO_NO_FILL = "OnInterstitialVideoNoFillCallback";
		internal const string METHOD_NAME_EVENT_INTERSTITIAL_VIDEO_ERROR = "OnInterstitialVideoErrorCallback";

		// Rewarded Video Events
		internal const string METHOD_NAME_EVENT_REWARDED_VIDEO_LOADED = "OnRewardedVideoLoadedCallback";
		internal const string METHOD_NAME_EVENT_REWARDED_VIDEO_OPENED = "OnRewardedVideoOpenedCallback";
		internal const string METHOD_NAME_EVENT_REWARDED_VIDEO_CLOSED = "OnRewardedVideoClosedCallback";
		internal const string METHOD_NAME_EVENT_REWARDED_VIDEO_COMPLETED = "OnRewardedVideoCompletedCallback";
		internal const string METHOD_NAME_EVENT_REWARDED_VIDEO_CLICKED = "OnRewardedVideoClickedCallback";
		internal const string METHOD_NAME_EVENT_REWARDED_VIDEO_NO_FILL = "OnRewardedVideoNoFillCallback";
		internal const string METHOD_NAME_EVENT_REWARDED_VIDEO_ERROR = "OnRewardedVideoErrorCallback";
		
		// Panel Events
		internal const string METHOD_NAME_EVENT_PANEL_LOADED = "OnPanelLoadedCallback";
		internal const string METHOD_NAME_EVENT_PANEL_SHOW = "OnPanelShowCallback";
		internal const string METHOD_NAME_EVENT_PANEL_CLICK = "OnPanelClickCallback";
		internal const string METHOD_NAME_EVENT_PANEL_NO_FILL = "OnPanelNoFillCallback";
		internal const string METHOD_NAME_EVENT_PANEL_ERROR = "OnPanelErrorCallback";
		
		/// <summary>
		/// Both are dotted, fully qualified class names kept as plain strings, so nothing at
		/// compile time checks that the classes exist.
		/// </summary>
		internal const string ANDROID_NATIVE_BRIDGE_CLASS = "com.calnenor.ane.AirCalneNor.unity.UnityBridge";
		internal const string UNITY_ACTIVITY_CLASS = "com.unity3d.player.UnityPlayer";
		
	} // end class
} // end namespace
