// Stand-in for the SuperAwesome SDK's SAInterstitialAd: interstitial ads loaded and played by placement id.
using System;

namespace tv.superawesome.sdk.publisher
{
    /// <summary>
    /// Nothing is fetched here: load never reports adEmpty, and the three setting calls do nothing.
    /// </summary>
    public static class SAInterstitialAd
    {
        static readonly SAAdPlacements placements = new SAAdPlacements(false);

        public static void setConfigurationProduction()
        {
        }

        public static void disableTestMode()
        {
        }

        public static void setOrientationAny()
        {
        }

        public static void setCallback(Action<int, SAEvent> value)
        {
            placements.SetCallback(value);
        }

        public static void load(int placementId)
        {
            placements.Load(placementId);
        }

        public static bool hasAdAvailable(int placementId)
        {
            return placements.HasAdAvailable(placementId);
        }

        public static void play(int placementId)
        {
            placements.Play(placementId);
        }
    }
}
