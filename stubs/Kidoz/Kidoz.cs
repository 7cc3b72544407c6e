// Stand-in for the Kidoz SDK's Kidoz: an interstitial and a rewarded ad loaded and shown, reported on later frames.
using System;
using UnityEngine;

namespace KidozSDK
{
    public static class Kidoz
    {
        static bool interstitialLoaded;
        static bool rewardedLoaded;

        public static event Action<string> interstitialOpen;
        public static event Action<string> interstitialClose;
        public static event Action<string> interstitialReady;
        public static event Action<string> interstitialOnLoadFail;
        public static event Action<string> interstitialOnNoOffers;

        public static event Action<string> onRewardedDone;
        public static event Action<string> onRewardedVideoStarted;
        public static event Action<string> rewardedOpen;
        public static event Action<string> rewardedClose;
        public static event Action<string> rewardedReady;
        public static event Action<string> rewardedOnLoadFail;
        public static event Action<string> rewardedOnNoOffers;

        /// <summary>
        /// Ready on the next frame; with autoShow it is then shown.
        /// </summary>
        public static void loadInterstitialAd(bool autoShow)
        {
            EngineLoop.Later(delegate
            {
                interstitialLoaded = true;
                Raise(interstitialReady);
                if (autoShow)
                {
                    showInterstitial();
                }
            });
        }

        public static void loadRewardedAd(bool autoShow)
        {
            EngineLoop.Later(delegate
            {
                rewardedLoaded = true;
                Raise(rewardedReady);
                if (autoShow)
                {
                    showRewarded();
                }
            });
        }

        /// <summary>
        /// A loaded interstitial is used up: it opens on the next frame and closes on the one
        /// after. Without one nothing happens.
        /// </summary>
        public static void showInterstitial()
        {
            if (!interstitialLoaded)
            {
                return;
            }
            interstitialLoaded = false;
            EngineLoop.Later(delegate
            {
                Raise(interstitialOpen);
            });
            EngineLoop.Later(delegate
            {
                Raise(interstitialClose);
            }, 2);
        }

        /// <summary>
        /// A loaded rewarded ad is used up: it opens and starts on the next frame, then rewards
        /// and closes on the one after. Without one nothing happens.
        /// </summary>
        public static void showRewarded()
        {
            if (!rewardedLoaded)
            {
                return;
            }
            rewardedLoaded = false;
            EngineLoop.Later(delegate
            {
                Raise(rewardedOpen);
                Raise(onRewardedVideoStarted);
            });
            EngineLoop.Later(delegate
            {
                Raise(onRewardedDone);
                Raise(rewardedClose);
            }, 2);
        }

        static void Raise(Action<string> handler)
        {
            if (handler != null)
            {
                handler("");
            }
        }
    }
}
