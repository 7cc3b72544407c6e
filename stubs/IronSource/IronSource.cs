// Stand-in for the ironSource SDK's IronSource.Agent: an interstitial loaded on request and a rewarded video kept available, reported on later frames.
using UnityEngine;

public class IronSource
{
    const int NoAdsToShow = 509;

    static IronSource agent;

    bool interstitialReady;
    bool rewardedVideoAvailable;

    IronSource()
    {
    }

    public static IronSource Agent
    {
        get
        {
            if (agent == null)
            {
                agent = new IronSource();
            }
            return agent;
        }
    }

    public string AppKey { get; private set; }

    public bool Initialized { get; private set; }

    /// <summary>
    /// Set when the network has no ads: a rewarded video load reports none available, and a show
    /// fails.
    /// </summary>
    public bool NoFill { get; set; }

    /// <summary>
    /// Starts the session with no video; a rewarded video becomes available on the next frame
    /// (announced again to a later init).
    /// </summary>
    public void init(string appKey)
    {
        AppKey = appKey;
        Initialized = true;
        rewardedVideoAvailable = false;
        LoadRewardedVideo(1);
    }

    public void setConsent(bool consent)
    {
    }

    public void validateIntegration()
    {
        Debug.Log("IronSource stand-in: integration " + (Initialized ? "initialised with key " + AppKey : "not initialised"));
    }

    public void onApplicationPause(bool isPaused)
    {
    }

    /// <summary>
    /// Ready on the next frame, or a load failure there when init has not run.
    /// </summary>
    public void loadInterstitial()
    {
        bool initialized = Initialized;
        EngineLoop.Later(delegate
        {
            if (!initialized)
            {
                IronSourceEvents.InterstitialAdLoadFailed(new IronSourceError(NoAdsToShow, "Load interstitial called before init"));
                return;
            }
            interstitialReady = true;
            IronSourceEvents.InterstitialAdReady();
        });
    }

    public bool isInterstitialReady()
    {
        return interstitialReady;
    }

    /// <summary>
    /// A ready interstitial is used up: it opens on the next frame and closes on the one after.
    /// Otherwise, or with NoFill, the show fails on the next frame.
    /// </summary>
    public void showInterstitial()
    {
        if (!interstitialReady || NoFill)
        {
            EngineLoop.Later(delegate
            {
                IronSourceEvents.InterstitialAdShowFailed(new IronSourceError(NoAdsToShow, "No ads to show"));
            });
            return;
        }
        interstitialReady = false;
        EngineLoop.Later(delegate
        {
            IronSourceEvents.InterstitialAdOpened();
            IronSourceEvents.InterstitialAdShowSucceeded();
        });
        EngineLoop.Later(IronSourceEvents.InterstitialAdClosed, 2);
    }

    public bool isRewardedVideoAvailable()
    {
        return rewardedVideoAvailable;
    }

    /// <summary>
    /// An available video is used up: it opens and starts on the next frame, then ends, rewards
    /// and closes on the one after; the next video is available a frame later. Otherwise, or with
    /// NoFill, the show fails on the next frame.
    /// </summary>
    public void showRewardedVideo()
    {
        if (!rewardedVideoAvailable || NoFill)
        {
            EngineLoop.Later(delegate
            {
                IronSourceEvents.RewardedVideoAdShowFailed(new IronSourceError(NoAdsToShow, "No ads to show"));
            });
            return;
        }
        rewardedVideoAvailable = false;
        EngineLoop.Later(delegate
        {
            IronSourceEvents.RewardedVideoAvailabilityChanged(false);
            IronSourceEvents.RewardedVideoAdOpened();
            IronSourceEvents.RewardedVideoAdStarted();
        });
        EngineLoop.Later(delegate
        {
            IronSourceEvents.RewardedVideoAdEnded();
            IronSourceEvents.RewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo", "Reward", 1));
            IronSourceEvents.RewardedVideoAdClosed();
        }, 2);
        LoadRewardedVideo(3);
    }

    void LoadRewardedVideo(int frames)
    {
        EngineLoop.Later(delegate
        {
            rewardedVideoAvailable = !NoFill;
            IronSourceEvents.RewardedVideoAvailabilityChanged(!NoFill);
        }, frames);
    }
}
