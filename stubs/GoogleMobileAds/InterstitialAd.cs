// Stand-in for the Google Mobile Ads Unity plugin's InterstitialAd (API before v6): loads and shows report on later frames.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Reports OnAdLoaded on the next frame, or OnAdFailedToLoad when the ad has no unit id.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                return;
            }
            if (string.IsNullOrEmpty(adUnitId))
            {
                EngineLoop.Later(delegate
                {
                    if (!destroyed && OnAdFailedToLoad != null)
                    {
                        OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                    }
                });
                return;
            }
            EngineLoop.Later(delegate
            {
                if (destroyed)
                {
                    return;
                }
                loaded = true;
                if (OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// A loaded ad opens on the next frame and closes on the one after; it then needs a new
        /// load. Without a loaded ad nothing happens.
        /// </summary>
        public void Show()
        {
            if (destroyed || !loaded)
            {
                return;
            }
            loaded = false;
            EngineLoop.Later(delegate
            {
                if (!destroyed && OnAdOpening != null)
                {
                    OnAdOpening(this, EventArgs.Empty);
                }
            });
            EngineLoop.Later(delegate
            {
                if (!destroyed && OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            }, 2);
        }

        /// <summary>
        /// Drops the ad; no event of it fires afterwards.
        /// </summary>
        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
