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
        // Unlike the SDK's component, whose Awake names its object IronSourceEvents and keeps it
        // across scene loads with DontDestroyOnLoad, this stub only remembers the first component
        // it sees. Once that component is destroyed, Unity's null check makes Listening false.
        // Callbacks then reach no handler, even while another component whose Awake already ran is
        // still alive.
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

    // Hands a callback to the event's handlers, read at the time of the callback.
    static void Raise(Action handlers)
    {
        if (Listening && handlers != null)
        {
            handlers();
        }
    }

    static void Raise<T>(Action<T> handlers, T argument)
    {
        if (Listening && handlers != null)
        {
            handlers(argument);
        }
    }

    internal static void InterstitialAdReady()
    {
        Raise(onInterstitialAdReadyEvent);
    }

    internal static void InterstitialAdLoadFailed(IronSourceError error)
    {
        Raise(onInterstitialAdLoadFailedEvent, error);
    }

    internal static void InterstitialAdShowSucceeded()
    {
        Raise(onInterstitialAdShowSucceededEvent);
    }

    internal static void InterstitialAdShowFailed(IronSourceError error)
    {
        Raise(onInterstitialAdShowFailedEvent, error);
    }

    internal static void InterstitialAdOpened()
    {
        Raise(onInterstitialAdOpenedEvent);
    }

    internal static void InterstitialAdClosed()
    {
        Raise(onInterstitialAdClosedEvent);
    }

    internal static void RewardedVideoAdOpened()
    {
        Raise(onRewardedVideoAdOpenedEvent);
    }

    internal static void RewardedVideoAdClosed()
    {
        Raise(onRewardedVideoAdClosedEvent);
    }

    internal static void RewardedVideoAvailabilityChanged(bool available)
    {
        Raise(onRewardedVideoAvailabilityChangedEvent, available);
    }

    internal static void RewardedVideoAdStarted()
    {
        Raise(onRewardedVideoAdStartedEvent);
    }

    internal static void RewardedVideoAdEnded()
    {
        Raise(onRewardedVideoAdEndedEvent);
    }

    internal static void RewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        Raise(onRewardedVideoAdRewardedEvent, placement);
    }

    internal static void RewardedVideoAdShowFailed(IronSourceError error)
    {
        Raise(onRewardedVideoAdShowFailedEvent, error);
    }
}
