// Stand-in for the Chartboost SDK's Chartboost (API before 8.x): caches and shows ads by location, reporting on later frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        static readonly HashSet<string> cachedInterstitials = new HashSet<string>();
        static readonly HashSet<string> cachedRewardedVideos = new HashSet<string>();

        public static event Func<CBLocation, bool> shouldDisplayInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> willDisplayVideo;

        public static bool IsStarted { get; private set; }

        /// <summary>
        /// Set when the network has no ads: a cache fails with NoAdFound.
        /// </summary>
        public static bool NoFill { get; set; }

        public static void CreateWithAppId(string appId, string appSignature)
        {
            IsStarted = true;
        }

        /// <summary>
        /// Caches on the next frame (didCacheInterstitial), or fails there when no session was
        /// created or with NoFill.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            bool started = IsStarted;
            EngineLoop.Later(delegate
            {
                if (!started || NoFill)
                {
                    Raise(didFailToLoadInterstitial, location, started ? CBImpressionError.NoAdFound : CBImpressionError.SessionNotStarted);
                    return;
                }
                cachedInterstitials.Add(location.ToString());
                Raise(didCacheInterstitial, location);
            });
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            bool started = IsStarted;
            EngineLoop.Later(delegate
            {
                if (!started || NoFill)
                {
                    Raise(didFailToLoadRewardedVideo, location, started ? CBImpressionError.NoAdFound : CBImpressionError.SessionNotStarted);
                    return;
                }
                cachedRewardedVideos.Add(location.ToString());
                Raise(didCacheRewardedVideo, location);
            });
        }

        /// <summary>
        /// A cached interstitial is used up: on the next frame shouldDisplayInterstitial is asked,
        /// and if it allows, the ad is dismissed and closed on the frame after. Without a cached
        /// one, didFailToLoadInterstitial on the next frame.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!cachedInterstitials.Remove(location.ToString()))
            {
                EngineLoop.Later(delegate
                {
                    Raise(didFailToLoadInterstitial, location, IsStarted ? CBImpressionError.NoAdFound : CBImpressionError.SessionNotStarted);
                });
                return;
            }
            EngineLoop.Later(delegate
            {
                if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location))
                {
                    return;
                }
                EngineLoop.Later(delegate
                {
                    Raise(didDismissInterstitial, location);
                    Raise(didCloseInterstitial, location);
                });
            });
        }

        /// <summary>
        /// Like showInterstitial; a displayed video also reports willDisplayVideo, and completes
        /// with its reward before it is dismissed and closed.
        /// </summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (!cachedRewardedVideos.Remove(location.ToString()))
            {
                EngineLoop.Later(delegate
                {
                    Raise(didFailToLoadRewardedVideo, location, IsStarted ? CBImpressionError.NoAdFound : CBImpressionError.SessionNotStarted);
                });
                return;
            }
            EngineLoop.Later(delegate
            {
                if (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location))
                {
                    return;
                }
                Raise(willDisplayVideo, location);
                EngineLoop.Later(delegate
                {
                    Raise(didCompleteRewardedVideo, location, 1);
                    Raise(didDismissRewardedVideo, location);
                    Raise(didCloseRewardedVideo, location);
                });
            });
        }

        // Hands a callback to the event's handlers, read at the time of the callback.
        static void Raise(Action<CBLocation> handlers, CBLocation location)
        {
            if (handlers != null)
            {
                handlers(location);
            }
        }

        static void Raise<T>(Action<CBLocation, T> handlers, CBLocation location, T argument)
        {
            if (handlers != null)
            {
                handlers(location, argument);
            }
        }
    }
}
