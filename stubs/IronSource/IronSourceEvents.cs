// Stand-in for the ironSource SDK's IronSourceEvents: the component whose static events report the SDK's callbacks.
using System;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
    static IronSourceEvents instance;

    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;

    /// <summary>
    /// The SDK reports to the first live component; it may sit on any object.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The callbacks reach the static events only while a component is alive, as the SDK's
    /// messages go to it.
    /// </summary>
    static bool Listening
    {
        get { return instance != null; }
    }

    internal static void InterstitialAdReady()
    {
        if (Listening && onInterstitialAdReadyEvent != null)
        {
            onInterstitialAdReadyEvent();
        }
    }

    internal static void InterstitialAdLoadFailed(IronSourceError error)
    {
        if (Listening && onInterstitialAdLoadFailedEvent != null)
        {
            onInterstitialAdLoadFailedEvent(error);
        }
    }

    internal static void InterstitialAdShowSucceeded()
    {
        if (Listening && onInterstitialAdShowSucceededEvent != null)
        {
            onInterstitialAdShowSucceededEvent();
        }
    }

    internal static void InterstitialAdShowFailed(IronSourceError error)
    {
        if (Listening && onInterstitialAdShowFailedEvent != null)
        {
            onInterstitialAdShowFailedEvent(error);
        }
    }

    internal static void InterstitialAdOpened()
    {
        if (Listening && onInterstitialAdOpenedEvent != null)
        {
            onInterstitialAdOpenedEvent();
        }
    }

    internal static void InterstitialAdClosed()
    {
        if (Listening && onInterstitialAdClosedEvent != null)
        {
            onInterstitialAdClosedEvent();
        }
    }

    internal static void RewardedVideoAdOpened()
    {
        if (Listening && onRewardedVideoAdOpenedEvent != null)
        {
            onRewardedVideoAdOpenedEvent();
        }
    }

    internal static void RewardedVideoAdClosed()
    {
        if (Listening && onRewardedVideoAdClosedEvent != null)
        {
            onRewardedVideoAdClosedEvent();
        }
    }

    internal static void RewardedVideoAvailabilityChanged(bool available)
    {
        if (Listening && onRewardedVideoAvailabilityChangedEvent != null)
        {
            onRewardedVideoAvailabilityChangedEvent(available);
        }
    }

    internal static void RewardedVideoAdStarted()
    {
        if (Listening && onRewardedVideoAdStartedEvent != null)
        {
            onRewardedVideoAdStartedEvent();
        }
    }

    internal static void RewardedVideoAdEnded()
    {
        if (Listening && onRewardedVideoAdEndedEvent != null)
        {
            onRewardedVideoAdEndedEvent();
        }
    }

    internal static void RewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        if (Listening && onRewardedVideoAdRewardedEvent != null)
        {
            onRewardedVideoAdRewardedEvent(placement);
        }
    }

    internal static void RewardedVideoAdShowFailed(IronSourceError error)
    {
        if (Listening && onRewardedVideoAdShowFailedEvent != null)
        {
            onRewardedVideoAdShowFailedEvent(error);
        }
    }
}
