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

        public static string AppId { get; private set; }

        public static string AppSignature { get; private set; }

        public static bool IsStarted { get; private set; }

        public static void CreateWithAppId(string appId, string appSignature)
        {
            AppId = appId;
            AppSignature = appSignature;
            IsStarted = true;
        }

        /// <summary>
        /// Caches on the next frame (didCacheInterstitial), or fails there when no session was
        /// created.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            bool started = IsStarted;
            EngineLoop.Later(delegate
            {
                if (!started)
                {
                    if (didFailToLoadInterstitial != null)
                    {
                        didFailToLoadInterstitial(location, CBImpressionError.SessionNotStarted);
                    }
                    return;
                }
                cachedInterstitials.Add(location.ToString());
                if (didCacheInterstitial != null)
                {
                    didCacheInterstitial(location);
                }
            });
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            bool started = IsStarted;
            EngineLoop.Later(delegate
            {
                if (!started)
                {
                    if (didFailToLoadRewardedVideo != null)
                    {
                        didFailToLoadRewardedVideo(location, CBImpressionError.SessionNotStarted);
                    }
                    return;
                }
                cachedRewardedVideos.Add(location.ToString());
                if (didCacheRewardedVideo != null)
                {
                    didCacheRewardedVideo(location);
                }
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
                    if (didFailToLoadInterstitial != null)
                    {
                        didFailToLoadInterstitial(location, IsStarted ? CBImpressionError.NoAdFound : CBImpressionError.SessionNotStarted);
                    }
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
                    if (didDismissInterstitial != null)
                    {
                        didDismissInterstitial(location);
                    }
                    if (didCloseInterstitial != null)
                    {
                        didCloseInterstitial(location);
                    }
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
                    if (didFailToLoadRewardedVideo != null)
                    {
                        didFailToLoadRewardedVideo(location, IsStarted ? CBImpressionError.NoAdFound : CBImpressionError.SessionNotStarted);
                    }
                });
                return;
            }
            EngineLoop.Later(delegate
            {
                if (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location))
                {
                    return;
                }
                if (willDisplayVideo != null)
                {
                    willDisplayVideo(location);
                }
                EngineLoop.Later(delegate
                {
                    if (didCompleteRewardedVideo != null)
                    {
                        didCompleteRewardedVideo(location, 1);
                    }
                    if (didDismissRewardedVideo != null)
                    {
                        didDismissRewardedVideo(location);
                    }
                    if (didCloseRewardedVideo != null)
                    {
                        didCloseRewardedVideo(location);
                    }
                });
            });
        }
    }
}
